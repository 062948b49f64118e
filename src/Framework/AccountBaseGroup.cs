using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A panel's currency bar: one item per account type, each showing the player's amount, refreshed
/// when the account changes.
/// </summary>
public class AccountBaseGroup
{
    private readonly Dictionary<AccountType, GameObject> items = new Dictionary<AccountType, GameObject>();

    /// <summary>Makes the bar item of an account type under parent.</summary>
    public static GameObject CreateAccountItem(AccountType type, GameObject parent)
    {
        GameObject item = Object.Instantiate(Resources.Load<GameObject>("UI/Account_Item"));
        item.name = "Account_" + type;
        item.transform.SetParent(parent.transform, false);
        return item;
    }

    public void AddAccounts(AccountType type, GameObject item)
    {
        items.Add(type, item);
        RefreshItem(type, item);
    }

    public void AddEventListener()
    {
        EventDispatcher.Instance.AddEventListener(GameEvent.Game_Account_Update, OnAccountUpdate);
    }

    public void RemoveEventListener()
    {
        EventDispatcher.Instance.RemoveEventListener(GameEvent.Game_Account_Update, OnAccountUpdate);
    }

    private void OnAccountUpdate(BaseEvent evt)
    {
        foreach (KeyValuePair<AccountType, GameObject> pair in items)
            RefreshItem(pair.Key, pair.Value);
    }

    private void RefreshItem(AccountType type, GameObject item)
    {
        UILabel label = UIUtility.GetComponent<UILabel>(item.transform, "Label_num");
        UIUtility.Safe_NGUI(ref label, Singleton<UserModel>.Instance.GetAccountTypeNum(type));
    }
}
