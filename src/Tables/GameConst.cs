using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameConst
{
    /// <summary>Parses an item string "type_id_value|type_id_value"; null for an empty string.</summary>
    public static List<TypeAndValue> getTypeAndValueByStr(string str)
    {
        if (string.IsNullOrEmpty(str))
            return null;
        List<TypeAndValue> list = new List<TypeAndValue>();
        foreach (string part in str.Split('|'))
        {
            string[] arr = part.Split('_');
            list.Add(new TypeAndValue { type = int.Parse(arr[0]), id = int.Parse(arr[1]), value = int.Parse(arr[2]) });
        }
        return list;
    }

    /// <summary>The goods of an item string as reward items.</summary>
    public static List<ShowItemInfo> getShowItemInfoByStr(string str)
    {
        List<ShowItemInfo> list = new List<ShowItemInfo>();
        List<TypeAndValue> values = getTypeAndValueByStr(str);
        if (values != null)
            foreach (TypeAndValue v in values)
                list.Add(new ShowItemInfo { itemType = v.type, itemId = v.id, itemNum = v.value });
        return list;
    }

    /// <summary>
    /// This platform's part of a per-platform constant "android|ios"; a value with no "|" is the
    /// same on both.
    /// </summary>
    public static string GetPlatformValue(string value)
    {
        string[] parts = value.Split('|');
        return GameManager.instance != null && GameManager.instance.IsIOS && parts.Length > 1 ? parts[1] : parts[0];
    }

    /// <summary>The rank icon of ranks 1 to 3; other ranks have none.</summary>
    public static string GetRankIconByIdx(int rank)
    {
        return rank >= 1 && rank <= 3 ? "common_rank_" + rank : string.Empty;
    }

    public static class Element
    {
        /// <summary>Makes the model of a skin under parent: root holds it, model is the skin's prefab.</summary>
        public static void InstantElement(TSkin skin, Transform parent, bool x, out GameObject root, out GameObject model)
        {
            root = new GameObject("Element_" + skin.ID);
            root.transform.SetParent(parent, false);
            model = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Model/" + skin.prefab));
            model.transform.SetParent(root.transform, false);
            // A skin's model draws with a skinned mesh.
            if (model.GetComponentInChildren<SkinnedMeshRenderer>() == null)
                new GameObject("mesh").AddComponent<SkinnedMeshRenderer>().transform.SetParent(model.transform, false);
        }
    }

    public static class QUALITY
    {
        public static string getIconPathByRarity(int rarity)
        {
            return "common_quality_" + rarity;
        }

        public static string getQualityNameByRarity(int rarity)
        {
            string[] names = { "普通", "稀有", "史诗", "传说" };
            return StrUtil.GetText(names[Math.Max(0, Math.Min(rarity, names.Length) - 1)]);
        }

        public static string getTitleSpritePathByRarity(int rarity)
        {
            return "common_quality_title_" + rarity;
        }

        public static Color getLabelEffectColor(int rarity)
        {
            uint[] colors = { 0x3C5A78FF, 0x2E6B2EFF, 0x5B2E8CFF, 0x8C5A1EFF };
            return NGUIMath.HexToColor(colors[Math.Max(0, Math.Min(rarity, colors.Length) - 1)]);
        }
    }

    public static class Currency
    {
        /// <summary>The icon of a goods type; a skin or element reward shows its own id.</summary>
        public static string getIconNameByType(int type, int id)
        {
            return id > 0 ? "common_goods_" + type + "_" + id : "common_goods_" + type;
        }
    }

    public static class Diamond
    {
        public const int diamondGold = 1;
        public const int diamondStone = 2;

        /// <summary>Diamonds a minute of production of a resource costs.</summary>
        public static float GetDiamondByType(int type)
        {
            return float.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(type == diamondGold ? 155 : 156, true).value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
