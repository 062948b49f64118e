using System.Collections.Generic;

/// <summary>
/// Proving a layout by steering the cat to the box: a success sends the layout MapModel saved with
/// its solution (RequestFinishAdvanceMap for a level-up layout, RequestSaveMap otherwise) and goes
/// home; a failure lets the player try again or go back to editing.
/// </summary>
public class CheckMode : BaseMode
{
    public static bool IsChange;

    public override void Enter()
    {
        Build(Singleton<MapModel>.Instance.Saved.mapId);
    }

    protected override List<UnitsData> Layout()
    {
        return WithCat(Singleton<MapModel>.Instance.Saved.units);
    }

    public override void Tick()
    {
        ReadSwipe();
        base.Tick();
        if (NewAttackingView.Instance.IsOpen)
            NewAttackingView.Instance.RefreshLabel();
    }

    protected override void OnEnd(bool success)
    {
        base.OnEnd(success);
        if (!success)
        {
            NewTipView.Instance.ShowTip(TipType.OkAndCancle, StrUtil.GetText("验证失败"), StrUtil.GetText("猫没能偷到宝箱，再试一次吗?"),
                () => DataManager.instant.TransformMode(TransformModeType.ToCheckMode),
                BackToEdit, StrUtil.GetText("再试一次"), StrUtil.GetText("返回编辑"));
            return;
        }
        MapModel map = Singleton<MapModel>.Instance;
        map.Saved.solution = new List<int>(steps);
        bool forced = Singleton<UserModel>.Instance.NeedForceLayout;
        System.Action done = () =>
        {
            IsChange = false;
            EditMode.alreadyDrag = false;
            if (!forced)
            {
                DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
                return;
            }
            NewForceRewardView.Instance.OnSure -= GoHome;
            NewForceRewardView.Instance.OnSure += GoHome;
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewForceRewardView);
        };
        if (map.EditType == EditType.LevelUp)
            Singleton<NetMsgControl>.Instance.RequestFinishAdvanceMap(map.Saved, done, BackToEdit, true);
        else
            Singleton<NetMsgControl>.Instance.RequestSaveMap(map.Saved, done, BackToEdit, true);
    }

    /// <summary>Back to the editor the checked layout came from (the map editor for a level-up or a map change), with that layout.</summary>
    public static void BackToEdit()
    {
        MapModel map = Singleton<MapModel>.Instance;
        if (map.EditType != EditType.Edit)
        {
            DataManager.instant.TransformMode(TransformModeType.ToMapEditMode);
            return;
        }
        DataManager.instant.TransformMode(TransformModeType.ToEditMode);
        map.Layout = map.Saved.units.ConvertAll(u => u.Clone());
        EditMode.instant.Rebuild();
    }

    private static void GoHome()
    {
        DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
    }
}
