using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A guard: what GardO's rules call to move, turn, look along its line, mark squares and animate.
/// The base rules keep the guard where it stands, seeing nothing.
/// </summary>
public class Gard : Units
{
    public const float TurnSpeed = 720f;

    public int frozenTime;
    public Renderer MainModelSkin;
    public Animator MainModelAnimator;
    public HeadTag IceAttackTag;
    public bool isCheckMode_GardAttack;
    public bool isCheckMode_GardAttack_Move;
    public bool isCheckMode_GardAttack_Attack;
    public bool isCheckMode_GardGo;
    public bool isCheckMode_GardGo_Move;
    public bool isCheckMode_GardGo_Turn;
    public float CheckMode_GardAttack_OverlapOffset;
    public float CheckMode_GardGo_OverlapOffset;
    /// <summary>The marks on squares: a danger mark or a lock mark a square.</summary>
    public readonly Dictionary<int, GameObject> marks = new Dictionary<int, GameObject>();

    protected override void Awake()
    {
        base.Awake();
        IceAttackTag = HeadTag.Create(transform, "IceAttackTag");
        IceAttackTag.Pos.SetActive(false);
        GameObject model = new GameObject("Model");
        model.transform.SetParent(transform, false);
        MainModelAnimator = model.AddComponent<Animator>();
        MainModelSkin = model.AddComponent<SkinnedMeshRenderer>();
    }

    private UnitsData Data
    {
        get { return DataManager.instant.currentUnitsData[this]; }
    }

    public virtual UnitsData GoRule()
    {
        UnitsData d = Data;
        UnitsData next = new UnitsData();
        next.Init(d.x, d.y, d.direction, d.type, d.level, d.isUpdate, d.isRest, d.onlyId, d.useSkin, d.IsVision);
        return next;
    }

    public virtual UnitsData AttackRule()
    {
        return GoRule();
    }

    public virtual bool CanAttack(int x, int y, int d)
    {
        return false;
    }

    public virtual bool CheckMode_GardDoSkill()
    {
        return true;
    }

    public virtual bool CheckMode_GardAttackUpdate()
    {
        return true;
    }

    public virtual bool CheckMode_GardGoUpdate()
    {
        return true;
    }

    public bool CanMoveFowrd(int x, int y, int d, bool blockByUnits, int step)
    {
        return Board.CanMoveFowrd(x, y, d, blockByUnits, step);
    }

    public bool Move(int x, int y, float overlapOffset)
    {
        return MoveTo(x, y, overlapOffset);
    }

    /// <summary>Turns from one direction to another (90° a step); true once facing it.</summary>
    public bool Turn(int from, int to)
    {
        float target = to * 90f;
        Vector3 e = transform.eulerAngles;
        float next = Mathf.LerpAngle(e.y, target, Mathf.Clamp01(TurnSpeed * Time.deltaTime / 90f));
        transform.eulerAngles = new Vector3(e.x, next, e.z);
        if (Mathf.Abs(Mathf.LerpAngle(next, target, 1f) - next) > 0.5f)
            return false;
        transform.eulerAngles = new Vector3(e.x, target, e.z);
        return true;
    }

    public void CreateDangerPoint(int x, int y)
    {
        Mark(x, y, "DangerPoint");
    }

    public void CreateLockPoint(int x, int y)
    {
        Mark(x, y, "LockPoint");
    }

    private void Mark(int x, int y, string kind)
    {
        GameObject old;
        if (marks.TryGetValue(x * 100 + y, out old))
            Destroy(old);
        GameObject mark = new GameObject(kind + "_" + x + "_" + y);
        mark.AddComponent<UISprite>().spriteName = kind;
        mark.transform.SetParent(transform.parent, false);
        mark.transform.position = Board.World(x, y);
        marks[x * 100 + y] = mark;
    }

    /// <summary>Takes the marks away.</summary>
    public void ClearMarks()
    {
        foreach (GameObject mark in marks.Values)
            Destroy(mark);
        marks.Clear();
    }

    /// <summary>One turn of being frozen is over; the last one gives the guard its colour back.</summary>
    public void CountDownFrozen()
    {
        if (frozenTime <= 0)
            return;
        frozenTime--;
        if (frozenTime == 0)
            MainModelSkin.material.color = Color.white;
    }
}
