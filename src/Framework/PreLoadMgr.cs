using System;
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

    public void PreLoadUI(Action done)
    {
        throw new NotImplementedException("#5");
    }

    public void PreLoadEntity(Action done)
    {
        throw new NotImplementedException("#5");
    }

    public void PreLoadSkin(Action done)
    {
        throw new NotImplementedException("#5");
    }

    public void PreLoadPanel(Action done)
    {
        throw new NotImplementedException("#5");
    }
}
