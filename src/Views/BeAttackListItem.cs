using System;

/// <summary>The defence results since the last login.</summary>
public class BeAttackListItem : AItemBase
{
}
