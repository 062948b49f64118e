/// <summary>The request of NetMsgControl.RequestAccelerateUpgradeElement.</summary>
public class CG_AccelerateUpgradeElement_Msg
{
    public long onlyId;
    /// <summary>1 a building under construction (level 0), 2 an upgrade.</summary>
    public int kind;
    public int accelerateType;
}
