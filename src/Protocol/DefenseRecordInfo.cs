/// <summary>A battle log: who attacked whom, the stars (start), what was won or lost, and whether a counterattack is possible.</summary>
public class DefenseRecordInfo
{
    public long id;
    public long uid;
    public string name;
    public string image;
    public int tmpcup;
    public int cup;
    public long battleTime;
    public int diamond;
    public int gold;
    public int stone;
    public int deathTimes;
    public int start;
    public int canCounterattack;
    public int status;
    public int expressId;
}
