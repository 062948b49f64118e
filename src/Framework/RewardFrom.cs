/// <summary>Source of a reward panel; GetRewardTwoView picks its title by this value.</summary>
public enum RewardFrom
{
    Get = 0,
    Buy = 1,
    Recharge = 2,
    Convert = 3,
    RewardList = 4,
    Show = 5,
}
