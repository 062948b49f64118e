using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shared part of the modes: the board's units, the decisions waiting (orders), and the turn
/// loop of CheckModeState: the cat goes a square, the guards use their skills, attack, and go;
/// then the cat has reached the box, or is gone, or the next decision is awaited.
/// </summary>
public class BaseMode
{
    /// <summary>The longest a phase may take before the turn goes on without it.</summary>
    public const float PhaseTimeout = 10f;
    /// <summary>The shortest drag on the screen that is a swipe.</summary>
    public const float SwipeLength = 50f;

    public List<object> orders = new List<object>();
    public bool canControl;
    public CheckModeState state = CheckModeState.none;
    public List<int> steps = new List<int>();
    public Cat cat;
    protected GameObject root;
    private Vector3 downAt;

    /// <summary>The units the mode's board starts with (the cat among them for a battle).</summary>
    protected virtual List<UnitsData> Layout()
    {
        return new List<UnitsData>();
    }

    public virtual void Enter()
    {
    }

    public virtual void Exit()
    {
        DeleteAllEntity();
    }

    public void ResetParam()
    {
        orders.Clear();
        steps.Clear();
        state = CheckModeState.waitDecision;
        canControl = true;
    }

    /// <summary>Builds the board of a map from Layout(), ready for the first decision, with the guards' marks.</summary>
    protected void Build(int mapId)
    {
        Board.SetMap(mapId);
        CreatAllEntity();
        ResetParam();
        ShowDangerPoints();
    }

    public void DeleteAllEntity()
    {
        DataManager.instant.StopAllCoroutines();
        if (root != null)
            UnityEngine.Object.Destroy(root);
        root = null;
        cat = null;
        DataManager.instant.currentUnitsData.Clear();
        DataManager.instant.nextUnitsData.Clear();
        DataManager.instant.currentRestUnitsData.Clear();
    }

    public void CreatAllEntity()
    {
        root = new GameObject("Board");
        foreach (UnitsData data in Layout())
        {
            UnitsData copy = new UnitsData();
            copy.Init(data.x, data.y, data.direction, data.type, data.level, data.isUpdate, data.isRest, data.onlyId, data.useSkin, data.IsVision);
            Units unit = Units.Create(copy, root.transform);
            if (unit is Cat)
                cat = (Cat)unit;
            if (copy.isRest == 1)
            {
                DataManager.instant.currentUnitsData.Remove(unit);
                DataManager.instant.currentRestUnitsData[unit] = copy;
                unit.gameObject.AddComponent<HighlightableObject>();
            }
        }
    }

    /// <summary>The units with the cat at the door, in its default skin.</summary>
    protected static List<UnitsData> WithCat(List<UnitsData> layout)
    {
        List<UnitsData> units = new List<UnitsData>(layout);
        UnitsData door = units.Find(u => u.type == (int)BattleUnit.Door);
        UnitsData c = new UnitsData();
        c.Init(door.x, door.y, door.direction, (int)BattleUnit.Cat, 1, 0, 0, 0, Singleton<TSelfSkinMgr>.Instance.getDefaultSkin((int)BattleUnit.Cat).ID, false);
        units.Add(c);
        return units;
    }

    /// <summary>A swipe on the screen (pressed, moved, released) is a move that way.</summary>
    protected void ReadSwipe()
    {
        if (Input.GetMouseButtonDown(0))
            downAt = Input.mousePosition;
        if (Input.GetMouseButtonUp(0) && canControl)
        {
            Vector3 d = Input.mousePosition - downAt;
            if (Mathf.Abs(d.x) >= SwipeLength || Mathf.Abs(d.y) >= SwipeLength)
                orders.Add((int)(Mathf.Abs(d.x) > Mathf.Abs(d.y) ? (d.x > 0 ? WorldDiretion.right : WorldDiretion.left) : (d.y > 0 ? WorldDiretion.up : WorldDiretion.down)));
        }
    }

    /// <summary>Each guard marks the squares it watches.</summary>
    public void ShowDangerPoints()
    {
        foreach (KeyValuePair<Units, UnitsData> pair in DataManager.instant.currentUnitsData)
            if (pair.Key is GardO)
            {
                ((GardO)pair.Key).ClearMarks();
                ((GardO)pair.Key).DrawMarkPoint(new Vector3(pair.Value.x, pair.Value.y, pair.Value.direction), true);
            }
    }

    protected List<Gard> Gards()
    {
        List<Gard> list = new List<Gard>();
        foreach (Units u in DataManager.instant.currentUnitsData.Keys)
            if (u is Gard)
                list.Add((Gard)u);
        return list;
    }

    protected bool CatOnBox()
    {
        UnitsData c = DataManager.instant.currentUnitsData[cat];
        foreach (UnitsData u in DataManager.instant.currentUnitsData.Values)
            if (u.type == (int)BattleUnit.Box && u.x == c.x && u.y == c.y)
                return true;
        return false;
    }

    /// <summary>Called every frame: a waiting decision starts the next turn.</summary>
    public virtual void Tick()
    {
        foreach (Gard g in Gards())
            if (g is GardO && ((GardO)g).bullet == null)
                ((GardO)g).bullet = NewBullet(g);
        if (state == CheckModeState.waitDecision && orders.Count > 0)
        {
            int direction = (int)orders[0];
            orders.RemoveAt(0);
            DataManager.instant.StartCoroutine(Turn(direction));
        }
    }

    private static GameObject NewBullet(Gard g)
    {
        GameObject bullet = new GameObject("bullet");
        bullet.transform.SetParent(g.transform, false);
        return bullet;
    }

    private static IEnumerator WaitAll(List<Gard> gards, Func<Gard, bool> update)
    {
        List<Gard> left = new List<Gard>(gards);
        float end = Time.time + PhaseTimeout;
        while (left.Count > 0 && Time.time < end)
        {
            left.RemoveAll(g => g == null || update(g));
            if (left.Count > 0)
                yield return null;
        }
    }

    protected IEnumerator Turn(int direction)
    {
        Dictionary<Units, UnitsData> units = DataManager.instant.currentUnitsData;
        state = CheckModeState.catGo;
        UnitsData c = units[cat];
        steps.Add(direction);
        if (Board.CanMoveFowrd(c.x, c.y, direction, true, 1))
        {
            int x, y;
            Board.Next(c.x, c.y, direction, out x, out y);
            UnitsData next = new UnitsData();
            next.Init(x, y, direction, c.type, c.level, c.isUpdate, c.isRest, c.onlyId, c.useSkin, c.IsVision);
            units[cat] = next;
            while (!cat.MoveTo(x, y, 0))
                yield return null;
        }
        if (CatOnBox())
        {
            state = CheckModeState.success;
            OnEnd(true);
            yield break;
        }
        state = CheckModeState.fastItem;
        state = CheckModeState.gardSkill;
        yield return WaitAll(Gards(), g => g.CheckMode_GardDoSkill());
        if (!cat.dead)
        {
            state = CheckModeState.gardAttack;
            List<Gard> attackers = Gards().FindAll(g => g.CanAttack(units[g].x, units[g].y, units[g].direction));
            foreach (Gard g in attackers)
            {
                DataManager.instant.nextUnitsData[g] = g.AttackRule();
                g.isCheckMode_GardAttack = g.isCheckMode_GardAttack_Move = g.isCheckMode_GardAttack_Attack = true;
            }
            yield return WaitAll(attackers, g => g.CheckMode_GardAttackUpdate());
        }
        if (!cat.dead)
        {
            state = CheckModeState.gardGo;
            List<Gard> gards = Gards();
            foreach (Gard g in gards)
            {
                UnitsData next = g.GoRule();
                DataManager.instant.nextUnitsData[g] = next;
                g.isCheckMode_GardGo = true;
                g.isCheckMode_GardGo_Move = next.x != units[g].x || next.y != units[g].y;
                g.isCheckMode_GardGo_Turn = next.direction != units[g].direction;
            }
            yield return WaitAll(gards, g => g.CheckMode_GardGoUpdate());
            foreach (Gard g in gards)
                g.CountDownFrozen();
        }
        state = CheckModeState.slowItem;
        if (cat.dead)
        {
            state = CheckModeState.failReload;
            OnEnd(false);
            yield break;
        }
        state = CheckModeState.waitDecision;
    }

    /// <summary>The battle is over: the cat reached the box, or it is gone.</summary>
    protected virtual void OnEnd(bool success)
    {
        canControl = false;
    }
}
