/*
 * Shows the compensation rewards held in NetMsgControl.rewardList. Refresh loads the title
 * texture, hides the gold, dimand and stone rows, switches on a row per reward and repositions the
 * grid, and the confirm button raises OnSure.
 */
using UnityEngine;
using com.nucleus.jw.protocol;
using System;

/// <summary>
/// 强制布局领取奖励界面
/// </summary>
public class NewForceRewardView : APanelBase {

    private UIGrid grid;

    private GameObject gold;
    private UILabel goldNum;
    private GameObject dimand;
    private UILabel dimandNum;
    private GameObject stone;
    private UILabel stoneNum;
    private GameObject SureBtn;
    private UITexture texture;
    public NewForceRewardView()
    {

    }

    public static NewForceRewardView Instance
    {
        get { return Singleton<NewForceRewardView>.Instance; }
    }

    /// <summary>
    /// Raised by the confirm button; the panel does not close itself here, so subscribers decide
    /// what comes next.
    /// </summary>
    public event System.Action OnSure;

    public override void Init()
    {
        base.Init();
        grid = GetComponent<UIGrid>("grid");
        texture = GetComponent<UITexture>("Sprite_title");
        goldNum = this.GetComponent<UILabel>("Gold");
        gold = Control("GoldItem");
        dimandNum = this.GetComponent<UILabel>("Dimand");
        dimand = Control("DimandItem");
        stoneNum = this.GetComponent<UILabel>("Stone");
        stone = Control("StoneItem");


        SureBtn = UIUtility.BindClickEvent(Trans, "Button_sure", OnClick);

    }

    public override void Refresh()
    {
        base.Refresh();
        TextrueLoadMgr.GetInstance().GetTextureByName("active_compensationReward_word.png", (tex)=>
        {
            texture.mainTexture = tex;
            texture.MakePixelPerfect();
        });


        gold.SetActive(false);
        stone.SetActive(false);
        dimand.SetActive(false);
        // Reward_Diamond fills the stone row, Reward_Rmb the dimand row, and any other type the
        // gold row; when two rewards land on the same row, the last one's count is shown.
        NetMsgControl.rewardList.ForEach(x =>
        {
                if (x.itemType == (int)Reward_Type.Reward_Diamond)
                {
                    stone.SetActive(true);
                    stoneNum.text = x.itemNum.ToString();
                }
                else if (x.itemType == (int)Reward_Type.Reward_Rmb)
                {
                    dimand.SetActive(true);
                    dimandNum.text = x.itemNum.ToString();
                }
                else
                {
                    gold.SetActive(true);
                    goldNum.text = x.itemNum.ToString();
                }
        });
        // Runs after the rows are toggled so the grid lays them out with their new visibility.
        grid.Reposition();
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (OnSure != null)
            OnSure();
    }
}
