using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Layout editing: the layout MapModel holds on its map, and under it the rest bar of the guards
/// not placed. A drag moves a guard onto a free square, off the map to the rest bar, or, dropped
/// where it was, turns it. The cultivate edit mode puts the guard change (change) in place of
/// the chosen guard.
/// </summary>
public class EditMode : BaseMode
{
    public static EditMode instant;
    public static bool alreadyDrag;

    public TElement change;
    private Vector3 downAt;

    public override void Enter()
    {
        instant = this;
        canControl = true;
    }

    /// <summary>Builds the board again from MapModel's layout.</summary>
    public void Rebuild()
    {
        DeleteAllEntity();
        Build(Singleton<MapModel>.Instance.mapId);
        if (View.IsOpen)
            RefreshStepDamage();
    }

    protected virtual APanelBase View
    {
        get { return NewEditView.Instance; }
    }

    /// <summary>True once the guards placed reach the limit of the view's map level.</summary>
    protected virtual bool Limit
    {
        get { return NewEditView.Instance.Limit; }
    }

    protected virtual void RefreshStepDamage()
    {
        NewEditView.Instance.RefreshStepDamage();
    }

    /// <summary>The layout, then the player's guards it leaves out, in a row on the rest bar.</summary>
    protected override List<UnitsData> Layout()
    {
        List<UnitsData> units = Singleton<MapModel>.Instance.Layout.ConvertAll(Changed);
        foreach (ElementDataInfo e in Singleton<ElementModel>.Instance.GetElementInfoList(UnitType.Guard))
        {
            if (units.Exists(u => u.onlyId == e.OnlyId))
                continue;
            UnitsData rest = new UnitsData();
            rest.Init(0, -Board.Step, 0, e.Table.ID, e.Level, e.IsUpgrade ? 1 : 0, 1, e.OnlyId, e.useSkin, e.IsVision);
            units.Add(Changed(rest));
        }
        int k = 0;
        foreach (UnitsData u in units)
            if (u.isRest == 1)
                u.x = Board.Step * k++;
        return units;
    }

    private UnitsData Changed(UnitsData u)
    {
        UnitsData copy = u.Clone();
        if (change != null && u.onlyId == Singleton<CultivateModel>.Instance.curUnitData.onlyId)
        {
            copy.type = change.ID;
            copy.useSkin = Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(change.actionType).ID;
        }
        return copy;
    }

    public override void Tick()
    {
        if (Input.GetMouseButtonDown(0))
            downAt = Input.mousePosition;
        if (Input.GetMouseButtonUp(0) && canControl)
            Drop(downAt, Input.mousePosition);
    }

    private static Units UnitAt(Dictionary<Units, UnitsData> units, int x, int y)
    {
        foreach (KeyValuePair<Units, UnitsData> p in units)
            if (p.Value.x == x && p.Value.y == y)
                return p.Key;
        return null;
    }

    private void Drop(Vector3 from, Vector3 to)
    {
        Dictionary<Units, UnitsData> placed = DataManager.instant.currentUnitsData;
        Dictionary<Units, UnitsData> rest = DataManager.instant.currentRestUnitsData;
        int fx, fy, tx, ty;
        Board.ScreenSquare(from, out fx, out fy);
        Board.ScreenSquare(to, out tx, out ty);
        Units unit = UnitAt(placed, fx, fy) ?? UnitAt(rest, fx, fy);
        if (unit == null)
            return;
        bool resting = rest.ContainsKey(unit);
        UnitsData d = resting ? rest[unit] : placed[unit];
        if (d.type < 200 || d.type > 400)
            return;
        if (tx == fx && ty == fy)
        {
            if (resting)
                return;
            d.direction = (d.direction + 1) % 4;
            unit.transform.eulerAngles = new Vector3(0, d.direction * 90, 0);
        }
        else if (ty < 0)
        {
            if (resting || d.onlyId == 0)
                return;
            placed.Remove(unit);
            d.isRest = 1;
            d.y = -Board.Step;
            rest[unit] = d;
            if (unit is Gard)
                ((Gard)unit).ClearMarks();
        }
        else
        {
            if (!Board.Inside(tx, ty) || Board.IsWall(tx, ty) || UnitAt(placed, tx, ty) != null)
                return;
            if (resting)
            {
                if (Limit)
                {
                    DebugManager.AlertMsg(StrUtil.GetText("上阵守卫已达上限"), true);
                    return;
                }
                rest.Remove(unit);
                d.isRest = 0;
                placed[unit] = d;
            }
            d.x = tx;
            d.y = ty;
        }
        int k = 0;
        foreach (KeyValuePair<Units, UnitsData> p in rest)
        {
            p.Value.x = Board.Step * k++;
            p.Key.Place(p.Value);
        }
        unit.Place(d);
        alreadyDrag = true;
        CheckMode.IsChange = true;
        if (View == NewEditView.Instance)
        {
            // A changed layout has no step count or solution to show until it is saved again.
            NewEditView.Instance.catStep.gameObject.SetActive(false);
            NewEditView.Instance.watchResultBtn.SetActive(false);
        }
        ShowDangerPoints();
        RefreshStepDamage();
    }
}
