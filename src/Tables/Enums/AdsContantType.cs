/// <summary>The goods an ad gives (an ad reward is a goods type and amount): 抽卡 is a lottery ticket.</summary>
public enum AdsContantType
{
    抽卡 = 11,
}
