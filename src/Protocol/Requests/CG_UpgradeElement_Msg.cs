/// <summary>The request of NetMsgControl.RequestUpgradeElement: an element's next level started.</summary>
public class CG_UpgradeElement_Msg
{
    public long onlyId;
}
