/// <summary>Activity ids of the lottery and the setting types of its boxes and ticket costs.</summary>
public enum ActiveGradeType
{
    抽奖 = 1,
    宝箱抽奖 = 32,
    盲盒抽奖 = 33,
}
