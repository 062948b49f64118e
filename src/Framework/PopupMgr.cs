using System.Collections;
using System.Collections.Generic;

/// <summary>The actions of the player pop-up menu; each takes "id" (the player's, or the guild's) and "name".</summary>
public class PopupMgr : Singleton<PopupMgr>
{
    /// <summary>Attacks the player, as a counterattack is searched.</summary>
    public void OnCombat(Hashtable t)
    {
        Singleton<PlayerModel>.Instance.Attack_Type = AttackType.BackAttack;
        Singleton<NetMsgControl>.Instance.RequestSearchOpponent((int)AttackType.BackAttack, (long)t["id"], () => DataManager.instant.TransformMode(TransformModeType.ToNormalAttackMode));
    }

    /// <summary>The friend's name, id, cups and guild.</summary>
    public void OnPersonalInfo(Hashtable t)
    {
        GayfriendInfo f = Singleton<FriendModel>.Instance.GetFriendList().Find(x => x.id == (long)t["id"]);
        List<string> lines = new List<string>
        {
            StrUtil.GetText("ID:{0}", f.id),
            StrUtil.GetText("奖杯:{0}", f.cup),
            StrUtil.GetText("公会:{0}", f.guildId > 0 ? f.guildName : StrUtil.GetText("当前暂无公会")),
        };
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.InfoView, p => InfoView.Instance.RefreshContent(f.name, string.Empty, lines));
    }

    /// <summary>Asks first, then removes the friend on the server and shows the list without it.</summary>
    public void OnRemoveFriend(Hashtable t)
    {
        long uid = (long)t["id"];
        NewTipView.Instance.ShowTip(TipType.OkAndCancle, StrUtil.GetText("删除好友"), StrUtil.GetText("确定删除好友{0}吗？", t["name"]), () =>
            Singleton<NetMsgControl>.Instance.RequestFriendRemove(uid, () =>
            {
                if (UnionCenterView.Instance.IsOpen)
                    UnionCenterView.Instance.RefreshCurOpenPage();
            }));
    }

    /// <summary>The guild's name, icon and members.</summary>
    public void OnUnionInfo(Hashtable t)
    {
        long id = (long)t["id"];
        if (id <= 0)
        {
            DebugManager.AlertMsg("当前暂无公会", true);
            return;
        }
        Singleton<NetMsgControl>.Instance.RequestGuildInfo(id, () =>
        {
            GC_GuildInfo_Msg g = Singleton<UnionModel>.Instance.Guilds[id];
            List<string> lines = g.members.ConvertAll(m => StrUtil.GetText("{0}  奖杯:{1}", m.player.name, m.player.cup));
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.InfoView, p => InfoView.Instance.RefreshContent(g.name, Singleton<UnionModel>.Instance.GetUnionIconByID(g.icon).picturePreset, lines));
        });
    }
}
