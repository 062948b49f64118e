using System;

/// <summary>First top-up (0 not yet, 1 claimable, 2 claimed) and the packs bought twice-valued.</summary>
public class RechargeModel : Singleton<RechargeModel>
{
    public int FirstRecharge;

    public bool isDoubleRecharge(int id)
    {
        throw new NotImplementedException("#8");
    }
}
