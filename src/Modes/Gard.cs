using System;
using UnityEngine;

/// <summary>A guard: what GardO's rules call to move, turn, mark squares and animate.</summary>
public class Gard : Units
{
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

    public virtual UnitsData GoRule()
    {
        throw new NotImplementedException("#11");
    }

    public virtual UnitsData AttackRule()
    {
        throw new NotImplementedException("#11");
    }

    public virtual bool CanAttack(int x, int y, int d)
    {
        throw new NotImplementedException("#11");
    }

    public virtual bool CheckMode_GardDoSkill()
    {
        throw new NotImplementedException("#11");
    }

    public virtual bool CheckMode_GardAttackUpdate()
    {
        throw new NotImplementedException("#11");
    }

    public virtual bool CheckMode_GardGoUpdate()
    {
        throw new NotImplementedException("#11");
    }

    public bool CanMoveFowrd(int x, int y, int d, bool b, int step)
    {
        throw new NotImplementedException("#11");
    }

    public bool Move(int x, int y, float overlapOffset)
    {
        throw new NotImplementedException("#11");
    }

    public bool Turn(int from, int to)
    {
        throw new NotImplementedException("#11");
    }

    public void CreateDangerPoint(int x, int y)
    {
        throw new NotImplementedException("#11");
    }

    public void CreateLockPoint(int x, int y)
    {
        throw new NotImplementedException("#11");
    }
}
