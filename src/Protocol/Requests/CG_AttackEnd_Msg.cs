using System.Collections.Generic;

/// <summary>The request of NetMsgControl.RequestAttackEnd: how the battle ended, and the cat's moves.</summary>
public class CG_AttackEnd_Msg
{
    public bool success;
    public List<int> steps = new List<int>();
}
