using System;
using UnityEngine;

/// <summary>Prefabs by name, and a pool of page and item instances.</summary>
public class PreLoadMgr : MonoSingleton<PreLoadMgr>
{
    public T GetPreUIBindClass<T>(Transform parent, string name) where T : AItemBase, new()
    {
        throw new NotImplementedException("#3");
    }

    public void PutPreInstUI(Transform trans)
    {
        throw new NotImplementedException("#3");
    }

    public GameObject GetPreLoadUIByName(Transform parent, string name)
    {
        throw new NotImplementedException("#3");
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
