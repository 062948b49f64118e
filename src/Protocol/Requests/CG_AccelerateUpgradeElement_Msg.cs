/// <summary>The request of NetMsgControl.RequestAccelerateUpgradeElement.</summary>
public class CG_AccelerateUpgradeElement_Msg
{
    public long onlyId;
    public int a;
    public int accelerateType;
}
