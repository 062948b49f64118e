/// <summary>A thing bought for diamonds: its goods type and its price.</summary>
public class TMiaoElf
{
    public int ID;
    public int type;
    public int need;
}
