using System.Collections.Generic;

/// <summary>First top-up (0 not yet, 1 claimable, 2 claimed) and the treasure packs bought before.</summary>
public class RechargeModel : Singleton<RechargeModel>
{
    public int FirstRecharge;
    private List<int> boughtPacks = new List<int>();

    public void OnRole(GC_Role_Msg msg)
    {
        FirstRecharge = msg.firstRecharge;
        boughtPacks = msg.boughtPacks;
    }

    /// <summary>A paid treasure pack (kind 1) counts as bought and starts the first top-up.</summary>
    public void OnRecharge(int kind, string productId)
    {
        if (kind != 1)
            return;
        boughtPacks.Add(int.Parse(productId));
        if (FirstRecharge == 0)
            FirstRecharge = 1;
    }

    /// <summary>True once the pack has been bought: its purchases no longer give double.</summary>
    public bool isDoubleRecharge(int id)
    {
        return boughtPacks.Contains(id);
    }
}
