using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI prefabs by name, with a pool: an instance put back is hidden under this object and handed out
/// again for the same name.
/// </summary>
public class PreLoadMgr : MonoSingleton<PreLoadMgr>
{
    private readonly Dictionary<string, Stack<GameObject>> pool = new Dictionary<string, Stack<GameObject>>();

    /// <summary>An instance of the prefab UI/name under parent, bound to a new item of class T.</summary>
    public T GetPreUIBindClass<T>(Transform parent, string name) where T : AItemBase, new()
    {
        T item = new T();
        item.setObj(GetPreLoadUIByName(parent, name));
        return item;
    }

    public void PutPreInstUI(Transform trans)
    {
        Stack<GameObject> stack;
        if (!pool.TryGetValue(trans.name, out stack))
            pool[trans.name] = stack = new Stack<GameObject>();
        trans.gameObject.SetActive(false);
        trans.SetParent(transform, false);
        stack.Push(trans.gameObject);
    }

    /// <summary>An instance of the prefab UI/name under parent, from the pool when one is there.</summary>
    public GameObject GetPreLoadUIByName(Transform parent, string name)
    {
        Stack<GameObject> stack;
        GameObject go = pool.TryGetValue(name, out stack) && stack.Count > 0
            ? stack.Pop()
            : UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/" + name));
        go.name = name;
        go.transform.SetParent(parent, false);
        go.SetActive(true);
        return go;
    }

    /// <summary>The page and item prefabs the panels take from the pool.</summary>
    public static readonly string[] UIPrefabs =
    {
        "Account_Item", "Skin_BigItem",
        "Active_LotteryPage", "Active_FishShopPage", "Active_EveryDayRecharge", "Active_SevenDayPage", "Active_EveryDayPage", "Active_SharePage",
        "Active_MonthCardPage", "Active_SevenNewYearPage", "Active_NewYearSkinPage", "Active_GroupGiftPage", "Active_NewProductsPage",
        "Union_LogPage", "Union_ListPage", "Union_BoxPage", "Friend_ListPage", "Friend_RequestPage", "Friend_AddPage",
    };

    public void PreLoadUI(Action done)
    {
        List<string> paths = new List<string>();
        foreach (string name in UIPrefabs)
            paths.Add("UI/" + name);
        StartCoroutine(Load(paths, done));
    }

    /// <summary>The unit prefabs of the element table.</summary>
    public void PreLoadEntity(Action done)
    {
        List<string> paths = new List<string>();
        foreach (TElement ele in Singleton<TElementManager>.Instance.GetAllItem())
            paths.Add("Entity/" + ele.ID);
        StartCoroutine(Load(paths, done));
    }

    /// <summary>The models of the skin table.</summary>
    public void PreLoadSkin(Action done)
    {
        List<string> paths = new List<string>();
        foreach (TSkin skin in Singleton<TSkinManager>.Instance.GetAllItem())
            paths.Add("Model/" + skin.prefab);
        StartCoroutine(Load(paths, done));
    }

    /// <summary>The prefab of every panel.</summary>
    public void PreLoadPanel(Action done)
    {
        List<string> paths = new List<string>();
        foreach (System.Reflection.FieldInfo f in typeof(UIPanelName).GetFields())
            if (f.IsLiteral)
                paths.Add("UI/" + f.GetValue(null));
        StartCoroutine(Load(paths, done));
    }

    /// <summary>Loads prefabs, one a frame, then calls done.</summary>
    private IEnumerator Load(List<string> paths, Action done)
    {
        foreach (string path in paths)
        {
            Resources.Load<GameObject>(path);
            yield return null;
        }
        done();
    }
}
