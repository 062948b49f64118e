/// <summary>Goods types of item strings and rewards. SHIELD and the spirits are counted in minutes.</summary>
public enum GoodsType
{
    SYSTEMGOLD = 2,
    DIAMOND = 3,
    STONE = 4,
    SHIELD = 6,
    PURPLESPIRIT = 9,
    YELLOWSPIRIT = 10,
    LOTTERY = 11,
    SMALLFISH = 12,
    BIGFISH = 13,
    BUY_NEW_DRAW_LOTTERY = 21,
    BUY_NEW_DRAW_TEN_LOTTERY = 22,
}
