using System;
using System.Collections.Generic;

/// <summary>The player's own account: resources, layouts, map and cups.</summary>
public class UserModel : Singleton<UserModel>
{
    public long UserId;
    public string Name;
    public string Image;
    public int MapId;
    public int MapLevel;
    public int Cup;
    public int CurLevelUpCup;
    public int CurEnableLayout;
    public bool NeedForceLayout;
    public bool HasExitPerfect;
    public bool IsGoldFull;
    public int GrowGold;
    public long BattleId;
    public UserInfoData UserInfo = new UserInfoData();
    public UnitsData ChangeGard;

    public List<int> getAllUseSkin()
    {
        throw new NotImplementedException("#4");
    }

    public int GetResourceNum(GoodsType type)
    {
        throw new NotImplementedException("#4");
    }

    public long GetAccountTypeNum(AccountType type)
    {
        throw new NotImplementedException("#4");
    }

    public long GetAccountTypeCapcity(AccountType type)
    {
        throw new NotImplementedException("#4");
    }

    public void OnRetEnableLayout(int pos)
    {
        throw new NotImplementedException("#12");
    }

    public DefenseInfo GetDefenseInfo(int pos)
    {
        throw new NotImplementedException("#12");
    }
}
