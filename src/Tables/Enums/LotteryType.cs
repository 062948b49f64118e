/// <summary>A single draw or a ten-draw; the value is the number of draws.</summary>
public enum LotteryType
{
    Once = 1,
    Ten = 10,
}
