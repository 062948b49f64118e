/// <summary>Where the report screen was opened from: 1 the solution view.</summary>
public static class Report
{
    public static int ReportType;
}
