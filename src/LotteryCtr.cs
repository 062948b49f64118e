/*
 * Runs the lottery wheel animation across eight item slots. Init collects each slot's move effect,
 * get effect and tween. StartLottery launches DoLotteryMove, which steps a highlight around the
 * slots and, after several laps, stops on each queued prize in turn through CheckCurIdxPos.
 * ActivityModel.Instance.IsLotteryPlaying is the shared busy flag: it is set while the coroutine
 * runs and cleared on stop, at the end of the loop and in OnDisable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LotteryCtr : MonoBehaviour
{


    List<GameObject> ItemList;

    List<GameObject> effectMove;
    List<GameObject> effectGet;

    List<TweenScale> baoji;

    //const
    float waitTime = 0.05f;
    float waitEffect = 0.5f;
    float showtime = 0.2f;
    int moveCount = 3;

    int moveIdx;

    int curIdx;

    bool IsShowGetEffect;

    LotteryPage LotteryView;


    #region 算法控制程序

    /// <summary>
    /// Holds the prize being aimed at until the highlight reaches its slot; it is then cleared so
    /// the next queued prize is fetched.
    /// </summary>
    TActivityLuckDrawDrop prize;//从抽奖队列中取出的第一个对象
    #endregion

    string prizeBg = "active_prize_bg";
    string bigPrizeBg = "active_bigPrize_bg";

    public void Init()
    {
        // The order here fixes slot indexes 0 to 7; Transform.Find returns null for a missing
        // child, so each named child must exist.
        ItemList = new List<GameObject>
		{
			transform.Find("item1").gameObject,
			transform.Find("item2").gameObject,
			transform.Find("item3").gameObject,
			transform.Find("item4").gameObject,
			transform.Find("item5").gameObject,
			transform.Find("item6").gameObject,
			transform.Find("item7").gameObject,
			transform.Find("item8").gameObject

		};
        effectMove = new List<GameObject>();
        effectGet = new List<GameObject>();

        baoji = new List<TweenScale>();

        foreach (var item in ItemList)
        {
            effectMove.Add(item.transform.Find("effect_move").gameObject);
            effectGet.Add(item.transform.Find("effect_get").gameObject);
            baoji.Add(item.transform.Find("spf").GetComponent<TweenScale>());
        }


    }
    public void StartLottery(LotteryPage view)
    {
        if (ActivityModel.Instance.IsLotteryPlaying)
        {
            return;
        }

        LotteryView = view;
        // Playing from the start, so a second call before the first move starts no second spin.
        ActivityModel.Instance.IsLotteryPlaying = true;
        StartCoroutine("DoLotteryMove");
    }

    public void StopLottery()
    {
        StopCoroutine("DoLotteryMove");
        ActivityModel.Instance.IsLotteryPlaying = false;

    }

    IEnumerator DoLotteryMove()
    {
        moveIdx = 0;
        curIdx = 0;
        while (true)
        {
            // A lost connection ends the spin without showing rewards.
            if (!GameManager.instance.IsConnect)
            {
                StopLottery();
                break;
            }

            yield return new WaitForSeconds(waitTime);

            moveIdx++;
            ActivityModel.Instance.IsLotteryPlaying = true;
            curIdx = moveIdx % ItemList.Count;
            // Integer division gives the number of full laps; with 8 slots, checking starts at
            // moveIdx 32, so steps 1 to 31 only animate.
            if (moveIdx / ItemList.Count > moveCount)
            {
                if (!CheckCurIdxPos())
                {
                    yield return new WaitForSeconds(waitEffect);
                    LotteryMgr.Instance.showGetReward();
                    IsShowGetEffect = false;
                    LotteryView.InitGetTimes();
                    break;
                }
                // Pauses after a hit so its effect can show before the highlight moves on.
                if (IsShowGetEffect)
                {
                    yield return new WaitForSeconds(waitEffect);
                    IsShowGetEffect = false;
                }
            }
            showMoveEffect(curIdx);
        }
        ActivityModel.Instance.IsLotteryPlaying = false;

    }
    public bool CheckCurIdxPos()
    {
        if (prize == null)
        {
            prize = LotteryMgr.Instance.GetQueueFirstItem();
        }

        if (prize == null)
        {
            return false;
        }
        // Slots run from 1 to 8 while curIdx runs from 0 to 7, and slot 8 is also matched at
        // curIdx 0; effects and counts use slot minus one. Example: slot 3 matches at curIdx 3 and
        // lights effect index 2.
        if (curIdx == prize.slot || (curIdx == 0 && prize.slot == 8))
        {
            //找到正确位置
            IsShowGetEffect = true;
            showGetRewardEffect(prize.slot - 1);
            //更新次数
            showGetTimes(prize.slot - 1);
            prize = null;
            // Returning false here ends the spin once the last queued prize has been shown.
            if (!LotteryMgr.Instance.HavePrize)
            {
                return false;
            }
        }
        return true;
    }


    void showMoveEffect(int idx)
    {
        GameObject go = effectMove[idx];
        go.SetActive(true);
        // Each effect hides itself after showtime through its own DoHide coroutine, which
        // StopCoroutine with the DoLotteryMove name does not stop.
        DelayFuncHandle(DoHide, showtime, go);
        Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "lottery");

    }
    void showGetRewardEffect(int idx)
    {

        GameObject go = effectGet[idx];
        go.SetActive(true);
        DelayFuncHandle(DoHide, showtime, go);
        Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "lottery_get");


    }
    void showGetTimes(int idx)
    {

        LotteryView.showGetTimes(idx);
    }

    void ShowBaoji(int idx, TActivityLuckDrawDrop item)
    {

    }

    string getIconByNum(int num)
    {
        return "active_violentAttack_" + num;
    }



    IEnumerator DoHide(float time, GameObject go)
    {
        yield return new WaitForSeconds(time);
        go.SetActive(false);
    }
    public void DelayFuncHandle(System.Func<float, GameObject, IEnumerator> func, float num, GameObject go)
    {
        StartCoroutine(func(num, go));
    }
    void OnDisable()
    {
        ActivityModel.Instance.IsLotteryPlaying = false;
    }
}
