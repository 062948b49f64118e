/*
 * Notice panel for forced layout: Refresh fills the content, hint and reward icon from common
 * constants 74, 73 and 75. The single bound button, Button_Ok, switches to edit mode and closes
 * the panel.
 */
using System;
using com.nucleus.jw.protocol;
using UnityEngine;

public class NewForceLayoutNotifityView : APanelBase
{
    private GameObject forceBtn;

    private UILabel Label_Content;

    private UILabel Label_hint;

    private UISprite RewardSprite;

    private UILabel lb_title;

    private UILabel lb_btn;

    public NewForceLayoutNotifityView()
    {
        this.isFilm = true;
    }

    public static NewForceLayoutNotifityView Instance
    {
        get { return Singleton<NewForceLayoutNotifityView>.Instance; }
    }

    public override void Init()
    {
        // BindClickEvent returns the button object, which is then used to find its label.
        forceBtn = UIUtility.BindClickEvent(Trans, "Button_Ok", OnClick);
        Label_Content = GetComponent<UILabel>("Label_Content1112");
        Label_hint = GetComponent<UILabel>("Label_hint");
        RewardSprite = GetComponent<UISprite>("RewardSprite");
        lb_title = GetComponent<UILabel>("Label_Title");
        lb_btn = UIUtility.GetComponent<UILabel>(forceBtn.transform, "Label");
        base.Init();
    }

    public override void ShowUI(string uiName, bool isPlayTween = true)
    {
        base.ShowUI(uiName, isPlayTween);
    }

    public override void Refresh()
    {
        base.Refresh();
        string tempStr = Singleton<TCommonConstantHorizManager>.Instance.GetItem(74, true).value;
        // Turns literal backslash-n pairs in the configured text into line breaks before
        // localizing.
        tempStr = tempStr.Replace("\\n", "\n");
        Label_Content.text = StrUtil.GetText(tempStr);
        // Constant 73 is an underscore-separated value: field 2 is inserted into the hint text
        // from constant 75, and field 0 picks the reward icon. For a value shaped like 3_a_50, the
        // hint gets 50 and the diamond icon shows; a type outside 1 to 4 leaves the sprite as it
        // was.
        string[] temArray = Singleton<TCommonConstantHorizManager>.Instance.GetItem(73, true).value.Split('_');
        Label_hint.text = StrUtil.GetText(Singleton<TCommonConstantHorizManager>.Instance.GetItem(75, true).value, temArray[2]);

        string tempStr1 = Singleton<TCommonConstantHorizManager>.Instance.GetItem(73, true).value;
        int type = int.Parse(tempStr1.Split('_')[0]);
        switch (type)
        {
            case 1:
                RewardSprite.spriteName = "common_gold_icon";
                break;
            case 2:
                RewardSprite.spriteName = "common_protectGold_icon";
                break;
            case 3:
                RewardSprite.spriteName = "common_diamond_icon";
                break;
            case 4:
                RewardSprite.spriteName = "common_stone_icon";
                break;
        }

        UIUtility.Safe_NGUI<UILabel>(ref lb_title, StrUtil.GetText("公告"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_btn, StrUtil.GetText("修改布局"));
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // Any click reaching here opens edit mode and closes the notice.
        DataManager.instant.TransformMode(TransformModeType.ToEditMode);
        CloseUI();
    }

    public override void CloseUI()
    {
        base.CloseUI();

    }

}
