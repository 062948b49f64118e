/// <summary>What an ad reward is for (3 is the shop's ad pack).</summary>
public enum AdsContantType
{
    抽卡 = 2,
}
