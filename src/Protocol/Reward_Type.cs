namespace com.nucleus.jw.protocol
{
    /// <summary>Reward item types: Reward_Diamond is the stone, Reward_Rmb the diamond.</summary>
    public enum Reward_Type
    {
        Reward_Rmb = 3,
        Reward_Diamond = 4,
    }
}
