/*
 * Lists every TExpression row as an ExpressionItem built in code under Grid, and sends the picked
 * one as a remind on PlayerModel's AtttackRecordID. Refresh builds the items only when express is
 * empty. On every call it reads each id's PlayerPrefs count, sorts by ExpressionCompare, reorders
 * the siblings to match, resets each item and clears chosen. The items' selection callback writes
 * chosen. OnClick sends it, and the RequestRemind callback raises that id's count, closes the
 * panel and calls NewResultView.ResetRemind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Leaving an expression to the defender of the last attack: the TExpression rows as ExpressionItem
/// items, those the player used most first (ExpressionCompare; PlayerPrefs "express_ID" counts the
/// uses); one is chosen, and send leaves it on the attack's record.
/// </summary>
public class NewRemindView : APanelBase
{
    public static NewRemindView Instance
    {
        get { return Singleton<NewRemindView>.Instance; }
    }

    public Dictionary<int, ExpressionItem> express = new Dictionary<int, ExpressionItem>();
    private GameObject Grid;
    private GameObject Button_Send;
    private GameObject Button_Close;
    private int chosen;

    public NewRemindView()
    {
        isFilm = true;
    }

    public override void Init()
    {
        base.Init();
        Grid = Control("Grid");
        Button_Send = UIUtility.BindClickEvent(Trans, "Button_Send", OnClick);
        Button_Close = UIUtility.BindClickEvent(Trans, "Button_Close", OnClick);
    }

    public override void Refresh()
    {
        base.Refresh();
        // Items are built only while express is empty, so later openings reuse them and only
        // reorder and reset them.
        if (express.Count == 0)
            foreach (TExpression row in Singleton<TExpressionManager>.Instance.GetAllItem())
            {
                GameObject go = new GameObject(row.id.ToString());
                go.transform.SetParent(Grid.transform, false);
                ExpressionItem item = go.AddComponent<ExpressionItem>();
                item.tt = go.AddComponent<UITexture>();
                item.gou = new GameObject("gou");
                item.gou.transform.SetParent(go.transform, false);
                item.gou.AddComponent<UISprite>().spriteName = "common_gou";
                // The callback stores the picked item's id in chosen; OnClick treats 0 as nothing
                // picked.
                item.SetTex(row.id, row.picturePreset, i => chosen = i.id);
                express[row.id] = item;
            }
        List<ExpressionStrcut> order = new List<ExpressionStrcut>();
        foreach (int id in express.Keys)
            order.Add(new ExpressionStrcut { expressID = id, count = PlayerPrefs.GetInt("express_" + id) });
        order.Sort(new ExpressionCompare());
        for (int i = 0; i < order.Count; i++)
        {
            // SetSiblingIndex(i) moves each item to its sorted place, so the grid's order follows
            // order.
            express[order[i].expressID].transform.SetSiblingIndex(i);
            express[order[i].expressID].Reset();
        }
        // Cleared after the items are reset, so a pick from an earlier opening does not carry
        // over.
        chosen = 0;
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
        if (obj.Equals(Button_Close))
        {
            CloseUI();
            return;
        }
        if (chosen == 0)
        {
            DebugManager.AlertMsg(StrUtil.GetText("请选择一个表情"), true);
            return;
        }
        // Copied into a local so the callback counts the id that was sent, even if chosen changes
        // before the reply.
        int id = chosen;
        Singleton<NetMsgControl>.Instance.RequestRemind(Singleton<PlayerModel>.Instance.AtttackRecordID, id, () =>
        {
            // The count rises only in the callback, so the order changes only after RequestRemind
            // calls back.
            PlayerPrefs.SetInt("express_" + id, PlayerPrefs.GetInt("express_" + id) + 1);
            CloseUI();
            NewResultView.Instance.ResetRemind();
            DebugManager.AlertMsg(StrUtil.GetText("留言成功"), true);
        });
    }
}
