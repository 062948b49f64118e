using UnityEngine;

/// <summary>The handbook page of an element: its name, description, level and skin.</summary>
public class HandbookView : APanelBase
{
    private UILabel Label_Name;
    private UILabel Label_Desc;
    private UILabel Label_Level;
    private UILabel Label_Skin;
    private GameObject Button_Close;
    private bool fromUI;

    public HandbookView()
    {
        isFilm = true;
    }

    public static HandbookView Instance
    {
        get { return Singleton<HandbookView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        Label_Name = GetComponent<UILabel>("Label_Name");
        Label_Desc = GetComponent<UILabel>("Label_Desc");
        Label_Level = GetComponent<UILabel>("Label_Level");
        Label_Skin = GetComponent<UILabel>("Label_Skin");
        Button_Close = UIUtility.BindClickEvent(Trans, "Button_Close", OnClick);
    }

    /// <summary>An element in a skin; with level above 0 and showLevel, that level too.</summary>
    public void RefreshPanel(TElement ele, TSkin skin, int level = 0, bool showLevel = true)
    {
        UIUtility.Safe_NGUI(ref Label_Name, ele.ID == CultivateModel.StoneMan ? StrUtil.GetText("石头人") : StrUtil.GetText(ele.elementName));
        UIUtility.Safe_NGUI(ref Label_Desc, StrUtil.GetText(ele.desc));
        UIUtility.Safe_NGUI(ref Label_Skin, skin == null ? string.Empty : StrUtil.GetText(skin.elementName));
        Label_Level.gameObject.SetActive(level > 0 && showLevel);
        UIUtility.Safe_NGUI(ref Label_Level, StrUtil.GetText("等级{0}", level));
    }

    /// <summary>One of the player's elements (of unit type actionType), at its level and in its skin.</summary>
    public void RefreshPanel(ElementDataInfo info, int actionType)
    {
        RefreshPanel(info.Table, Singleton<TSkinManager>.Instance.GetItem(info.useSkin), info.Level);
    }

    /// <summary>Opened from another panel (which stays open) or from the guard menu (which closes with it).</summary>
    public void OpenFromUI(bool b)
    {
        fromUI = b;
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
        CloseUI();
        if (!fromUI && CultivateChooseView.Instance.IsOpen)
            CultivateChooseView.Instance.DoCloseUI();
    }
}
