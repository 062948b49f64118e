/*
 * Drives a guard unit that, on its turn, scans the straight line of cells ahead for the cat and
 * locks on when it sees one. On a later turn it fires a beam that passes the computed damage to
 * the cat's CheckMode_Die and sets frozenTime on the other guards along the line. GoRule steps the
 * wait counter from lock to fire to reset over successive turns, and CheckMode_GardGoUpdate and
 * CheckMode_GardDoSkill fire the shot when that counter is 1. The scan fills fireList and sets
 * attackTargetPos and checkedCat. LineMove, FireDone and InitFire share fireStart, fireDone and
 * bullet to time the beam, and all unit positions and types come from
 * DataManager.instant.currentUnitsData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class GardO : Gard
{
    public bool      isLockEnemy;
    public bool      finishIceEffect;
    bool             havaPlayEffect;
    public GameObject bullet;
    public bool fireStart;
    public bool fireDone;
    public bool      haveFire;
    public int attackPointX;
    public int attackPointY;
    public Vector3   attackTargetPos;
    /// <summary>
    /// Turn counter for the lock-and-fire cycle: -1 means idle, 0 is the turn the cat was spotted,
    /// 1 is the firing turn, and 2 is reset by GoRule straight back to -1.
    /// </summary>
    private int      wait = -1;
    /// <summary>
    /// Cells covered by the beam, each x/y pair stored once; it is rebuilt by every scan and read
    /// by LineMove for the beam length and by FreezeGards.
    /// </summary>
    List<Vector3>    fireList = new List<Vector3>();
    Vector3          CurGardPos;
    Vector3          LastPos;
    /// <summary>
    /// Set by DrawMarkPoint when a visible cat sits on a scanned cell; GoRule reads this flag, not
    /// IsCatFowrd's return value.
    /// </summary>
    bool             checkedCat;

    public override UnitsData GoRule()
    {
        haveFire = false;
        int x = DataManager.instant.currentUnitsData[this].x;
        int y = DataManager.instant.currentUnitsData[this].y;
        int direction = DataManager.instant.currentUnitsData[this].direction;       
        int type = DataManager.instant.currentUnitsData[this].type;
        int level = DataManager.instant.currentUnitsData[this].level;
        int isUpdate = DataManager.instant.currentUnitsData[this].isUpdate;
        int isRest = DataManager.instant.currentUnitsData[this].isRest;
        int useSkin = DataManager.instant.currentUnitsData[this].useSkin;

        // The counter advances before it is tested, so from a lock it takes two more GoRule calls
        // to return to idle. Trace: the lock turn sets 0, the next call makes it 1 and hides the
        // tag, and the call after makes it 2, which unlocks and resets it to -1.
        if (wait >= 0)
        {
            wait++;
        }
        if (wait == 2)
        {
            wait = -1;
            isLockEnemy = false;
            EndBout();
        }
        if (wait==1)
        {
            IceAttackTag.Pos.SetActive(false);
        }
        // The scan is skipped while locked or while frozenTime is non-zero. After a reset to -1 in
        // the same call, it can lock again at once.
        if (!isLockEnemy&&frozenTime==0)
        {
            checkedCat = false;
            IsCatFowrd(x, y, direction,false);
            if (checkedCat)
            {
                EndBout();
                this.isLockEnemy = true;
                wait = 0;
            }
        }
        if (wait == 0)
        {
            IceAttackTag.Pos.SetActive(true);
            // With wait at 0, this shows 1 - 0 = "1" on the attack tag.
            IceAttackTag.StateLabel.text = (1- wait).ToString();
        }
        // The guard does not move during this rule; it returns a copy of its current state with
        // the last flag false.
        UnitsData tmpData = new UnitsData();
        tmpData.Init(x, y, direction, type, level, isUpdate, isRest, DataManager.instant.currentUnitsData[this].onlyId, useSkin, false);
        return tmpData;
    }

    public override UnitsData AttackRule()
    {
        int x = DataManager.instant.currentUnitsData[this].x;
        int y = DataManager.instant.currentUnitsData[this].y;
        int direction = DataManager.instant.currentUnitsData[this].direction;        
        int type = DataManager.instant.currentUnitsData[this].type;
        int level = DataManager.instant.currentUnitsData[this].level;
        int isUpdate = DataManager.instant.currentUnitsData[this].isUpdate;
        int isRest = DataManager.instant.currentUnitsData[this].isRest;
        int useSkin = DataManager.instant.currentUnitsData[this].useSkin;
        UnitsData tmpData = new UnitsData();
        tmpData.Init(x, y, direction, type, level, isUpdate, isRest, DataManager.instant.currentUnitsData[this].onlyId, useSkin, false);
        return tmpData;
    }


    /// <summary>
    /// Walks forward one cell per recursive call from (x,y) facing d for as long as CanMoveFowrd
    /// allows. It returns true only when the next cell holds the cat and this guard is locked on. A
    /// missing, invisible or hidden cat fails at once.
    /// </summary>
    public override bool CanAttack(int x, int y, int d)
    {      
        Cat c = null;
        Vector3 catPos = GetCatPos(out c);
        if (c == null)
        {
            return false;
        }
        if (c.isInvisible)
        {
            return false;
        }
        if (c.afterIsHide)
        {
            return false;
        }      
        int catPosX = (int)catPos.x;
        int catPosY = (int)catPos.y;
        if (CanMoveFowrd(x, y, d, false, 1))
        {         
            Vector3 curPoint = new Vector3(x, y, d);
            Vector3 pos = GetNextPoint(curPoint);
            // Positions are compared as truncated ints, so fractional coordinates count as the
            // same cell.
            if ((int)pos.x==catPosX&&(int)pos.y==catPosY&&isLockEnemy)
            {
                return true;
            }
            return CanAttack((int)pos.x, (int)pos.y, (int)pos.z);
        }
        return false;
    }      

    public override bool CheckMode_GardDoSkill()
    {
        // When frozenTime is 1 the skill step goes straight to the base behaviour and no shot is
        // fired.
        if (frozenTime==1)
        {
           return base.CheckMode_GardDoSkill();           
        }
        // Only the firing turn (wait 1) has work here; every other turn reports the step as
        // finished.
        if (wait != 1)
        {
            return true;
        }
      
        // Returns false on every frame until the beam completes, so the caller keeps polling this
        // method.
        IceAttackAnimatorAndEffect(); 
        if (!finishIceEffect)
        {
            return false;
        }       
        
        return base.CheckMode_GardDoSkill();
    }
    public void IceAttackAnimatorAndEffect()
    {

        // The animation starts once per cycle, because havaPlayEffect stays true until EndBout
        // clears it.
        if (!havaPlayEffect)
        {
            havaPlayEffect = true;
            FireAnimatorAndEffect();
            finishIceEffect = false;
        }

        if (LineMove(attackTargetPos, bullet))
        {
            // The hit is checked again from the position saved by the last scan, so a cat that
            // left the line by now is not damaged.
            if (CanAttack((int)CurGardPos.x, (int)CurGardPos.y, DataManager.instant.currentUnitsData[this].direction))
            {
                Cat c = null;
                Vector3 catPos = GetCatPos(out c);
                if (c != null)
                {
                    UnitsData tmpData = DataManager.instant.currentUnitsData[this];
                    // The damage comes from this guard's level and skin. The killed cat is then
                    // taken out of currentUnitsData so later scans no longer find it.
                    int damage = Singleton<MapModel>.Instance.CalcMaxDamage(tmpData.level, tmpData.useSkin, "2");
                    c.CheckMode_Die(damage);
                    DataManager.instant.currentUnitsData.Remove(c);
                }
            }
            finishIceEffect = true;
            FreezeGards();
            // Clearing the bullet is delayed 0.3 seconds so the effect stays visible; the redraw
            // then passes false, so no lock marks are created.
            StartCoroutine(WaitEffectFinish());

        }
    }
    private IEnumerator WaitEffectFinish()
    {       
        yield return new WaitForSeconds(0.3f);
        InitFire();
        DrawMarkPoint(CurGardPos,false);
    }  
    /// <summary>
    /// Resets the per-cycle shot flags so the next lock can play the fire animation again.
    /// </summary>
    public void EndBout()
    {
        finishIceEffect = true;
        havaPlayEffect = false;
        haveFire = false;
    }
    /// <summary>
    /// Runs each frame of the attack phase and returns false while the move or the beam is still in
    /// progress. Once finished, it copies nextUnitsData into currentUnitsData, so the planned state
    /// only becomes current at the end.
    /// </summary>
    public override bool CheckMode_GardAttackUpdate()
    {
        if (isCheckMode_GardAttack)
        {         
            
            if (isCheckMode_GardAttack_Move)
            {                
                if (Move(DataManager.instant.nextUnitsData[this].x, DataManager.instant.nextUnitsData[this].y, CheckMode_GardAttack_OverlapOffset))
                {
                    if (isCheckMode_GardAttack_Attack) //Attack
                    {


                        if (haveFire == false)
                        {
                            haveFire = true;
                            FireAnimatorAndEffect();
                        }


                        // LineMove reports true only after FireDone has run, 0.08 seconds after
                        // the first call with a bullet present.
                        if (LineMove(attackTargetPos, bullet))
                        {
                            if (isCheckMode_GardAttack_Attack) //Attack
                            {
                                Cat c = null;
                                Vector3 catPos = GetCatPos(out c);
                                if (c != null)
                                {                                  
                                    UnitsData tmpData = DataManager.instant.currentUnitsData[this];
                                    int damage = Singleton<MapModel>.Instance.CalcMaxDamage(tmpData.level, tmpData.useSkin, "2");
                                    c.CheckMode_Die(damage);
                                    DataManager.instant.currentUnitsData.Remove(c);
                                    InitFire();
                                }
                            }
                            isCheckMode_GardAttack_Move = false;
                            isCheckMode_GardAttack = false;

                            DataManager.instant.currentUnitsData[this] = DataManager.instant.nextUnitsData[this];
                            return true;
                        }
                    }
                    else
                    {                        
                        isCheckMode_GardAttack_Move = false;
                        isCheckMode_GardAttack = false;

                        DataManager.instant.currentUnitsData[this] = DataManager.instant.nextUnitsData[this];
                        return true;
                    }
                }
                return false;
            }
            else
            {
                isCheckMode_GardAttack = false;

                DataManager.instant.currentUnitsData[this] = DataManager.instant.nextUnitsData[this];
                return true;
            }            
        }
        return true;
    }

    /// <summary>
    /// Runs each frame of the go phase. The move branch fires the ice attack on arrival if this is
    /// the firing turn. The turn branch commits nextUnitsData once Turn reports completion.
    /// </summary>
    public override bool CheckMode_GardGoUpdate()
    {
        if (isCheckMode_GardGo)
        {            
            
            if (isCheckMode_GardGo_Move)
            {                
                if (Move(DataManager.instant.nextUnitsData[this].x, DataManager.instant.nextUnitsData[this].y, CheckMode_GardGo_OverlapOffset))
                {
                    if (wait == 1) //Attack
                    {
                        IceAttackAnimatorAndEffect();


                        if (!finishIceEffect)
                        {
                            return false;
                        }

                        isLockEnemy = false;
                        MainModelAnimator.SetBool("fire", false);
                        // Redraws from the last scanned position with lock marks shown, now that
                        // isLockEnemy is cleared.
                        DrawMarkPoint(CurGardPos,true);
                    }
                    isCheckMode_GardGo_Move = false;
                    return true;
                }
                return false;
            }
            else if (isCheckMode_GardGo_Turn)
            {                
                if (Turn(DataManager.instant.currentUnitsData[this].direction, DataManager.instant.nextUnitsData[this].direction))
                {
                    isCheckMode_GardGo_Turn = false;
                    isCheckMode_GardGo = false;
                    DataManager.instant.currentUnitsData[this] = DataManager.instant.nextUnitsData[this];
                    return true;
                }
                return false;
            }
            else
            {                
                return true;
            }                
        }
        return true;
    }

    /// <summary>
    /// Times the beam. The first call schedules FireDone after 0.08 seconds, and later calls return
    /// fireDone. While bullet is null it returns false, so a new bullet must be assigned after
    /// InitFire before a shot can complete.
    /// </summary>
    bool LineMove(Vector3 pos, GameObject go)
    {
        if (bullet == null)
        {
            return false;
        }
        if (!fireStart && !fireDone)
        {
            fireStart = true;
            DataManager.instant.DelayFuncHandle(0.08f, () =>
            {
                FireDone();               
            });
        }
        // The beam object's z scale is set to one less than the number of beam cells, with a
        // minimum of 1. For example, 4 cells give a scale of 3, and 1 or 2 cells give 1.
        int multple = (fireList.Count-1) > 0 ? (fireList.Count-1) : 1;
        go.transform.localScale = new Vector3(go.transform.localScale.x, go.transform.localScale.y, multple);
        return fireDone;
    }

    /// <summary>
    /// Destroys the beam object and clears fireDone so the next LineMove starts a fresh timer.
    /// </summary>
    public void InitFire()
    {       
        fireDone = false;
        GameObject.Destroy(bullet);
        bullet = null;
    }
    public void FireDone()
    {
        fireDone = true;
        fireStart = false;
        MainModelAnimator.SetBool("fire", false);
    }
    public void FireAnimatorAndEffect()
    {
        MainModelAnimator.SetBool("fire", true);
    }
    

    /// <summary>
    /// Skips a position whose x and y already appear in the list, whatever its z, so each cell is
    /// stored once.
    /// </summary>
    public void AddFireList(Vector3 pos)
    {
        for (int i = 0; i < fireList.Count; i++)
        {
            if (fireList[i].x == pos.x)
            {
                if (fireList[i].y == pos.y)
                {
                    return;
                }
            }
        }
        fireList.Add(pos);
    }

    /// <summary>
    /// Appends each cell ahead while a forward move is allowed, plus the first cell past the last
    /// allowed move. Trace from (4,6) facing up with two allowed moves: (4,8), (4,10) and (4,12)
    /// are added.
    /// </summary>
    public void SetCurAttackPoint(Vector3 curPoint)
    {
        Vector3 nextPoint = GetNextPoint(curPoint);
        int x = (int)curPoint.x;
        int y = (int)curPoint.y;
        int d = (int)curPoint.z;
        
        if (!CanMoveFowrd(x, y, d, false, 1))
        {           
            AddFireList(nextPoint);
            return;
        }
        else
        {
            AddFireList(nextPoint);
            SetCurAttackPoint(nextPoint);
        }
    }


    
    /// <summary>
    /// Walks cells ahead, drawing marks and recording the beam's end point in attackTargetPos. It
    /// stops early at a blocking item or guard unless locked on or the cat is on that cell. Every
    /// path ends in false; a cat sighting is reported through checkedCat instead.
    /// </summary>
    public bool DrawMarkPoint(Vector3 curPoint,bool showLockPoint)
    {
        int x = (int)curPoint.x;
        int y = (int)curPoint.y;
        int d = (int)curPoint.z;

        if (!CanMoveFowrd(x, y, d, false, 1))//终点
        {
            // When no further move is possible, the end point is the current cell itself, with its
            // direction kept in z.
            attackTargetPos = new Vector3(x, y, d);
            AddFireList(attackTargetPos);
            return false;
        }
        else
        {           
            Vector3 nextPoint = GetNextPoint(curPoint);
            Cat c = null;            
            Vector3 catPos = GetCatPos(out c);
            bool lockCat = (c != null) && (!c.afterIsHide) && (!c.isInvisible) && (catPos.x == nextPoint.x) && (catPos.y == nextPoint.y);
            if (lockCat)
            {
                checkedCat = true;
            }
            // While locked on, blockers do not stop the walk, so the marks run to the end of the
            // line.
            if (HavaItemOrGardBlock(nextPoint)&& (!isLockEnemy)&& !lockCat)
            {                
                attackTargetPos = nextPoint;
                DrawPoint(nextPoint, showLockPoint);
                return false;
            }
            else
            {
                DrawPoint(nextPoint, showLockPoint);
                return DrawMarkPoint(nextPoint, showLockPoint);                
            }
        }
        
        

    }


    /// <summary>
    /// Returns the first unit in the table whose type is between 101 and 199, cast to Cat, with its
    /// x/y in a vector. It returns a zero vector and a null cat when there is none.
    /// </summary>
    Vector3 GetCatPos(out  Cat cat)
    {
        Vector3 catPos = Vector3.zero;
        Cat c = null;
        foreach (var item in DataManager.instant.currentUnitsData)
        {
            if (item.Value.type > 100 && item.Value.type < 200)
            {               
                catPos.x = item.Value.x;
                catPos.y = item.Value.y;
                c = (Cat)item.Key;         
                break;
            }
        }
        cat = c;
        return catPos;
    }

    /// <summary>
    /// True when any unit whose type is between 201 and 399 stands on the point's x/y cell.
    /// </summary>
    bool HavaItemOrGardBlock(Vector3 point)
    {
        foreach (var item in DataManager.instant.currentUnitsData)
        {
            if (item.Value.type > 200 && item.Value.type < 400)
            {
                if (point.x == item.Value.x && point.y == item.Value.y)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Steps 2 world units in the direction stored in z. For example, (4,6) facing up becomes
    /// (4,8); any other direction value returns the point unchanged.
    /// </summary>
    Vector3 GetNextPoint(Vector3 pos)
    {
        Vector3 nextPoint = new Vector3(pos.x, pos.y, pos.z);
        switch ((WorldDiretion)(int)pos.z)
        {
            case WorldDiretion.up:
                nextPoint.y = pos.y + 2f;
                break;
            case WorldDiretion.down:
                nextPoint.y = pos.y - 2f;
                break;
            case WorldDiretion.left:
                nextPoint.x = pos.x - 2f;
                break;
            case WorldDiretion.right:
                nextPoint.x = pos.x + 2f;
                break;
        }
        return nextPoint;
    }




    /// <summary>
    /// Draws a mark only when showLockPoint is set and the cell is not occupied by a unit of type
    /// 401, 302 or 404. It draws a danger mark while locked on and a lock mark otherwise.
    /// </summary>
    void DrawPoint(Vector3 point, bool showLockPoint)
    {
        // These coordinates stay 99 when no unit of that type exists in the table.
        int catX = 99;
        int catY = 99;
        int gard1X = 99;
        int gard1Y = 99;
        int gard2X = 99;
        int gard2Y = 99;
        foreach (var item in DataManager.instant.currentUnitsData)
        {
            if (item.Value.type == 401)
            {
                catX = item.Value.x;
                catY = item.Value.y;
            }
            else if (item.Value.type == 302)
            {
                gard1X = item.Value.x;
                gard1Y = item.Value.y;
            }
            else if (item.Value.type == 404)
            {
                gard2X = item.Value.x;
                gard2Y = item.Value.y;
            }
        }

        int x = (int)point.x;
        int y = (int)point.y;
        // Packs x and y into one number and unpacks them for the comparison. For example, (4,6)
        // gives 406, and 406 / 100 = 4 and 406 % 100 = 6. The round trip holds only for y from 0
        // to 99.
        int idx = (x * 100) + y;
        if (showLockPoint) 
        {           
            if ((((idx / 100) != catX) || ((idx % 100) != catY)) && (((idx / 100) != gard1X) || ((idx % 100) !=gard1Y)) && (((idx / 100) != gard2X) || ((idx % 100) != gard2Y)))
            {           
                if (isLockEnemy)
                {                 
                    CreateDangerPoint(x, y);
                }
                else
                {                 
                    CreateLockPoint(x, y);
                }
            }           
        }

    }

    /// <summary>
    /// Starts a fresh scan from (x,y) facing d. It saves that position for the later shot, rebuilds
    /// fireList, and then runs the marking walk that sets checkedCat and attackTargetPos.
    /// </summary>
    public bool IsCatFowrd(int x, int y, int d, bool showLockPoint)
    {
        Debug.Log("==================> IsCatFowrd");        
        CurGardPos = new Vector3(x, y, d);
        fireList.Clear();
        SetCurAttackPoint(CurGardPos);  
        return DrawMarkPoint(CurGardPos, showLockPoint);
    }

    /// <summary>
    /// Sets frozenTime to 2 and recolours every unit whose type is between 201 and 299 and that
    /// stands on a beam cell.
    /// </summary>
    void FreezeGards()
    {
        int freezeCount = fireList.Count;
        if (freezeCount <0)
        {
            return;
        }
        List<Gard> iceGardList = new List<Gard>();
        for (int i = 0; i < freezeCount; i++)
        {
            foreach (var item in DataManager.instant.currentUnitsData)
            {
                if (item.Value.type > 200 && item.Value.type < 300)
                {
                    if (item.Value.x == (int)fireList[i].x)
                    {
                        if (item.Value.y == (int)fireList[i].y)
                        {
                            iceGardList.Add((Gard)item.Key);                           
                        }
                    }
                }
            }
        }
        foreach (var item in iceGardList)
        {
            item.frozenTime = 2;
            item.MainModelSkin.material.color = GlobalDefine.frozenColor;
        }
        MainModelAnimator.SetBool("fire", false);
    }
}
