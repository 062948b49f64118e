using System;
using System.Collections.Generic;

/// <summary>The shared part of the modes: their entities, orders and control flag.</summary>
public class BaseMode
{
    public List<object> orders = new List<object>();
    public bool canControl;

    public void ResetParam()
    {
        throw new NotImplementedException("#11");
    }

    public void DeleteAllEntity()
    {
        throw new NotImplementedException("#11");
    }

    public void CreatAllEntity()
    {
        throw new NotImplementedException("#11");
    }

    public void ShowDangerPoints()
    {
        throw new NotImplementedException("#11");
    }
}
