/*
 * Shows a reward list with a title image chosen by the reward source, plus a warning when a stone
 * or system gold reward would reach the account cap. Callers use one of the RefreshContent
 * overloads. Each shares RefreshView for title, depth, sound and close callback, then fills the
 * grid through UIActionGridGroup and sets the hint and labels. A click on confirm, close or the
 * mask that passes CanClick closes this view together with the daily and seven-day activity views.
 * CloseUI resets the source to Get and runs the stored close callback once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GetRewardTwoView : APanelBase
{
    public GetRewardTwoView()
    {
        isFilm = true;
    }
    private GameObject Button_sure;
    private GameObject Button_Close;
    private GameObject Mask;
    private UITexture TitltIcon;
    private UILabel Label_Title;
    private GameObject hint;
    private GameObject OutEffect;

    private UILabel Label_sure;
    private UILabel lb_hint;

    /// <summary>
    /// Replaced on each RefreshContent by its CloseCall argument, including with null; CloseUI runs
    /// it and clears it.
    /// </summary>
    public Action CloseEvent;


    private UIScrollView scrollview;
    private List<string> titles;
    /// <summary>
    /// Read by OnOpenOverEvent to decide on the exit effect; CloseUI sets it back to Get.
    /// </summary>
    private RewardFrom rewardFrom;


    //list item
    private UIActionGridGroup<GetRewardItem> itemGroup;

    public static GetRewardTwoView Instance
    {
        get
        {
            return Singleton<GetRewardTwoView>.Instance;
        }
    }



    public override void Init()
    {
        base.Init();
        TitltIcon = UIUtility.GetComponent<UITexture>(Trans, "TitltIcon");
        Label_Title = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");

        Label_sure = UIUtility.GetComponent<UILabel>(Trans, "Label_sure");

        hint = UIUtility.Control("hint", m_gameobj);
        lb_hint = UIUtility.GetComponent<UILabel>(hint.transform, "Label_hint");

        itemGroup = new UIActionGridGroup<GetRewardItem>();
        itemGroup.setObj(UIUtility.Control("grid", m_gameobj));
        scrollview = UIUtility.GetComponent<UIScrollView>(Trans, "GoodsPanel");

        Button_sure = Control("Button_sure");
        Button_Close = Control("Button_Close");
        Mask = Control("Mask");
        OutEffect = Control("OutEffect");

        // Indexed by the integer value of RewardFrom, so this order must match the enum; a source
        // outside 0 to 5 makes RefreshView throw.
        titles = new List<string>() {
            "active_getSuccess_word.png",
            "active_purchaseSuccess_word.png",
            "active_firstBuySuccess_word.png",
            "active_repeatConversion_word.png",
            "active_rewardList_word.png",
            "active_rewardPreview_word.png"
        };

        // The text title starts hidden; RefreshView shows it only for RewardFrom.Show, in place of
        // the image.
        Label_Title.gameObject.SetActive(false);

    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_sure, OnClick);
        UIUtility.BindClickEvent(Button_Close, OnClick);
        UIUtility.BindClickEvent(Mask, OnClick);
        itemGroup.AddEventListener();
    }
    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_sure);
        UIUtility.RemoveClickEvent(Button_Close);
        UIUtility.RemoveClickEvent(Mask);
        itemGroup.RemoveEventListener();
    }


    public void RefreshContent(RewardFrom from ,List<ShowItemInfo> list, float z = 0, Action CloseCall = null)
    {
        RefreshView(from, z, CloseCall);

        // The grid is filled before the hint check, and a Show source never displays the cap
        // warning.
        itemGroup.DefaultRefresh(list);
        if (from == RewardFrom.Show)
        {
            hint.SetActive(false);
        }
        else
        {
            showRewardHint(list);
        }
        RefreshLabel();
    }

    public void RefreshContent(RewardFrom from, List<RewardData> list, float z = 0, Action CloseCall = null)
    {
        RefreshView(from, z, CloseCall);

        itemGroup.DefaultRefresh(list);
        if (from == RewardFrom.Show)
        {
            hint.SetActive(false);
        }
        else
        {
            showRewardHint(list);
        }
        RefreshLabel();
    }

    private void RefreshView(RewardFrom from, float z = 0, Action CloseCall = null)
    {
        rewardFrom = from;
        CloseEvent = CloseCall;
        // The title texture is requested even for Show, where the icon widget is then hidden.
        TextrueLoadMgr.GetInstance().GetTextureByName(titles[(int)from], (Texture2D tex) =>
        {
            TitltIcon.mainTexture = tex;
            TitltIcon.MakePixelPerfect();
        });
        TitltIcon.gameObject.SetActive(from != RewardFrom.Show);
        Label_Title.gameObject.SetActive(from == RewardFrom.Show);

        // Zero keeps the current depth; any other value, such as the -3300 passed from
        // FristRechargeView.AdsDone, replaces only the z coordinate.
        if (z != 0)
            Trans.localPosition = new Vector3(Trans.localPosition.x, Trans.localPosition.y, z);

        // Only Buy and Recharge sources play the reward sound.
        if (from == RewardFrom.Buy || from == RewardFrom.Recharge)
        {
            Notification.Push(NotificationType.Sounds, SoundsEvent.PlaySound, "getReward");
        }
    }

    public void showRewardHint(List<ShowItemInfo> list)
    {
        // Stops at the first stone or system gold entry whose amount plus current balance reaches
        // capacity; e.g. balance 900, reward 100 and capacity 1000 give 1000 >= 1000 and show the
        // hint. Other item types are ignored, and an empty list hides it.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].itemType == (int)GoodsType.STONE)
            {
                AccountType type = AccountType.Stone;
                if (list[i].itemNum + Convert.ToInt32(Singleton<UserModel>.Instance.GetAccountTypeNum(type)) >=
                    Singleton<UserModel>.Instance.GetAccountTypeCapcity(type))
                {
                    hint.SetActive(true);
                    return;
                }
            }
            else if (list[i].itemType == (int)GoodsType.SYSTEMGOLD)
            {
                AccountType type = AccountType.SystemGold;
                if (list[i].itemNum + Convert.ToInt32(Singleton<UserModel>.Instance.GetAccountTypeNum(type)) >=
                    Singleton<UserModel>.Instance.GetAccountTypeCapcity(type))
                {
                    hint.SetActive(true);
                    return;
                }
            }
        }

        hint.SetActive(false);
    }

    public void showRewardHint(List<RewardData> list)
    {
        // Same cap rule as the ShowItemInfo overload, applied to RewardData entries.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].itemType == (int)GoodsType.STONE)
            {
                AccountType type = AccountType.Stone;
                if (list[i].itemNum + Convert.ToInt32(Singleton<UserModel>.Instance.GetAccountTypeNum(type)) >=
                    Singleton<UserModel>.Instance.GetAccountTypeCapcity(type))
                {
                    hint.SetActive(true);
                    return;
                }
            }
            else if (list[i].itemType == (int)GoodsType.SYSTEMGOLD)
            {
                AccountType type = AccountType.SystemGold;
                if (list[i].itemNum + Convert.ToInt32(Singleton<UserModel>.Instance.GetAccountTypeNum(type)) >=
                    Singleton<UserModel>.Instance.GetAccountTypeCapcity(type))
                {
                    hint.SetActive(true);
                    return;
                }
            }
        }

        hint.SetActive(false);
    }

    public override void OnOpenOverEvent()
    {
        base.OnOpenOverEvent();
        // OutEffect turns on after the open animation only for sources other than Get and Show.
        if (rewardFrom != RewardFrom.Get && rewardFrom != RewardFrom.Show)
        {
            OutEffect.SetActive(true);
        }
    }

    public override void CloseUI()
    {
        base.CloseUI();
        OutEffect.SetActive(false);
        // The source is reset to Get so a stale source cannot trigger the effect on the next open.
        // The close callback is cleared before it runs once, so a second close does not repeat it
        // and a callback that opens this view again keeps its new one.
        rewardFrom = RewardFrom.Get;
        if (CloseEvent != null)
        {
            Action close = CloseEvent;
            CloseEvent = null;
            close();
        }
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
        // This override runs the stored close callback first; the two activity views are closed
        // after it.
        CloseUI();

        Singleton<UIMgr>.Instance.CloseUI(UIPanelName.ActiveEveryDayView);
        Singleton<UIMgr>.Instance.CloseUI(UIPanelName.ActiveSevenDayView);
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref Label_Title, StrUtil.GetText("奖励预览"));
        UIUtility.Safe_NGUI(ref Label_sure, StrUtil.GetText("确定"));
        UIUtility.Safe_NGUI(ref lb_hint, StrUtil.GetText("达到上限的资源被浪费啦！"));
    }


}
