using System.Collections.Generic;

/// <summary>A doubled battle gold: the multiplier, the new goods and the double cards left.</summary>
public class GC_Double_Msg
{
    public int mul;
    public int doubleCard;
    public List<ShowItemInfo> goods = new List<ShowItemInfo>();
}
