/// <summary>The defences since the last login, one defence log row each.</summary>
public class BeAttackListItem : AItemBase
{
    private UIGridGroup<TestDefendLogItemUI> rows;

    public override void Refresh()
    {
        base.Refresh();
        if (rows == null)
        {
            rows = new UIGridGroup<TestDefendLogItemUI>();
            rows.setObj(UIUtility.Control("Grid", m_gameobj));
        }
        rows.DefaultRefresh(Singleton<UserModel>.Instance.BeAttacked);
    }
}
