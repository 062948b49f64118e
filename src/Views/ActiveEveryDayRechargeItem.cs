using System;

/// <summary>A tier of the daily top-up.</summary>
public class ActiveEveryDayRechargeItem : AItemBase
{
}
