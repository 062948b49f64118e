
/// <summary>The new products page: its activity's name and dates.</summary>
public class NewProductsPage : ActivityPage
{
    /// <summary>
    /// The activity's page type as an int; both the summary lookup and the time left are keyed by
    /// it.
    /// </summary>
    public const int ActivityId = (int)ActivePageType.NewProductsPage;

    private UILabel Label_Name;
    private UILabel Label_Time;

    public override void setObj(UnityEngine.GameObject obj)
    {
        base.setObj(obj);
        Label_Name = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        Label_Time = UIUtility.GetComponent<UILabel>(Trans, "Label_Time");
    }

    /// <summary>
    /// ActivityPage.RefreshContent calls this before its callback, so both labels are current by
    /// the time the callback runs.
    /// </summary>
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        TActivitySummary summary = Singleton<ActivityModel>.Instance.GetSummaryDataByID(ActivityId);
        UIUtility.Safe_NGUI(ref Label_Name, StrUtil.GetText(summary.name));
        // The time label shows ActivityModel's time-left text as given, without passing it through
        // StrUtil.GetText as the name is.
        UIUtility.Safe_NGUI(ref Label_Time, Singleton<ActivityModel>.Instance.GetActiveLeftTime(ActivityId));
    }
}
