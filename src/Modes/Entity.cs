using UnityEngine;

/// <summary>An element of the home map, with its name and level over it; a tap opens its menu.</summary>
public class Entity : MonoBehaviour
{
    public ElementDataInfo info;
    public HeadTag NameTag;

    void Awake()
    {
        NameTag = HeadTag.Create(transform, "NameTag");
    }

    /// <summary>Shows the element as the model has it now.</summary>
    public void Refresh()
    {
        info = Singleton<ElementModel>.Instance.GetElementInfoById(info.OnlyId) ?? info;
        UIUtility.Safe_NGUI(ref NameTag.StateLabel, StrUtil.GetText(info.Name) + " Lv" + info.Level + (info.IsUpgrade ? " " + StrUtil.GetText("升级中") : string.Empty));
    }

    /// <summary>The upgrade was cancelled: the entity is back at its level.</summary>
    public void OnCancleUpgrade()
    {
        Refresh();
    }

    /// <summary>A tap opens the guard menu over the element, with the select effect under it.</summary>
    void OnClick()
    {
        if (!HomeMode.instant.canControl || !Singleton<UIMgr>.Instance.IsOnlyHomeView && !CultivateChooseView.Instance.IsOpen)
            return;
        Refresh();
        UnitsData unit = new UnitsData();
        unit.Init(0, 0, 0, info.Table.ID, info.Level, info.IsUpgrade ? 1 : 0, 0, info.OnlyId, info.useSkin, info.IsVision);
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.CultivateChooseView, p =>
        {
            CultivateChooseView.Instance.RefreshContent(info, unit);
            CultivateChooseView.Instance.setElementEffect(transform);
        });
    }
}
