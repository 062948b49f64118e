using System;
using System.Collections.Generic;

/// <summary>The maps, the layouts being edited and the damage maths.</summary>
public class MapModel : Singleton<MapModel>
{
    public int EditEnableLayout;
    public EditType EditType;
    /// <summary>The map of the layout being edited, and its units.</summary>
    public int mapId;
    public List<UnitsData> Layout = new List<UnitsData>();
    /// <summary>The layout saved for check mode, whose check adds its solution.</summary>
    public DefenseLayout Saved;

    /// <summary>The damage a guard of this skin deals at a level (kind "2"), with the skin's bonus.</summary>
    public int CalcMaxDamage(int level, int useSkin, string kind)
    {
        return GetDamageOfSkinAndLevel(level, useSkin, kind);
    }

    /// <summary>
    /// A guard's stat of a kind ("1" hit points, "2" damage, "3" damage per step) at a level, not
    /// below minLevel, raised by its skin's bonus of that kind.
    /// </summary>
    public int GetDamageOfSkinAndLevel(int level, int useSkin, string kind, int minLevel = 0)
    {
        TSkin skin = Singleton<TSkinManager>.Instance.GetItem(useSkin, true);
        TElement ele = Singleton<TSelfElementMgr>.Instance.GetGuardByActionType(skin.actionType);
        TElementLevel lv = Singleton<TElementLevelManager>.Instance.GetLevel(ele.ID, Math.Max(level, minLevel));
        if (lv == null)
            return 0;
        int key = int.Parse(kind);
        int baseValue = key == 1 ? lv.hp : key == 2 ? lv.damage : lv.stepDamage;
        float bonus;
        Singleton<CultivateModel>.Instance.getSkinAttrBySkin(skin).TryGetValue(key, out bonus);
        return (int)Math.Round(baseValue * (1 + bonus));
    }

    /// <summary>
    /// Loads the layout of a slot (1 to 3) to edit, the slot a save goes to; an empty slot starts
    /// as a new layout of its map. The edit board, if open, shows it.
    /// </summary>
    public void InitNewLayout(int index)
    {
        EditEnableLayout = index;
        DefenseLayout slot = Singleton<UserModel>.Instance.GetDefenseInfo(index);
        InitNewMap(slot.mapId);
        if (slot.units.Count > 0)
            Layout = slot.units.ConvertAll(u => u.Clone());
        EditMode mode = ModeManager.instant.currentMode as EditMode;
        if (mode != null)
            mode.Rebuild();
    }

    /// <summary>A new layout of a map: its door in the middle of the bottom row, its box in the middle of the top row.</summary>
    public void InitNewMap(int mapId)
    {
        this.mapId = mapId;
        TMap map = Singleton<TMapManager>.Instance.GetItem(mapId, true);
        int x = Board.Step * (map.width / 2);
        Layout = new List<UnitsData> { Piece(BattleUnit.Door, x, 0, WorldDiretion.up), Piece(BattleUnit.Box, x, Board.Step * (map.height - 1), WorldDiretion.down) };
    }

    private static UnitsData Piece(BattleUnit type, int x, int y, WorldDiretion d)
    {
        UnitsData u = new UnitsData();
        u.Init(x, y, (int)d, (int)type, 1, 0, 0, 0, Singleton<TSelfSkinMgr>.Instance.getDefaultSkin((int)type).ID, false);
        return u;
    }

    /// <summary>The board as it stands becomes the layout of slot index, to check.</summary>
    public void SaveLayout(int index)
    {
        Save(index, EditType.Edit);
    }

    /// <summary>The layout of a map advance or a map change goes to slot 1.</summary>
    public void SaveLevelUpLayout()
    {
        Save(1, NewMapEdittView.subMode == NewMapEditMode.LevelUp ? EditType.LevelUp : EditType.TestChangeMap);
    }

    private void Save(int index, EditType type)
    {
        EditType = type;
        Layout = new List<UnitsData>(DataManager.instant.currentUnitsData.Values).ConvertAll(u => u.Clone());
        Saved = new DefenseLayout { pos = index, mapId = mapId, units = Layout, solution = new List<int>() };
    }
}
