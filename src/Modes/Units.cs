using System;
using UnityEngine;

/// <summary>
/// A unit on the board (cat, guard, item or map piece): a GameObject with the component its
/// element's row names, at the square of its UnitsData.
/// </summary>
public class Units : MonoBehaviour
{
    public const float MoveSpeed = 10f;
    public HeadTag LevelTag;

    protected virtual void Awake()
    {
        LevelTag = HeadTag.Create(transform, "LevelTag");
    }

    /// <summary>Makes the unit of a UnitsData under parent and enters it in the current units.</summary>
    public static Units Create(UnitsData data, Transform parent)
    {
        TElement ele = Singleton<TElementManager>.Instance.GetItem(data.type, true);
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Entity/" + data.type));
        go.transform.SetParent(parent, false);
        Units unit = (Units)go.AddComponent(typeof(Units).Assembly.GetType(ele.component));
        unit.Place(data);
        UIUtility.Safe_NGUI(ref unit.LevelTag.StateLabel, "Lv" + data.level);
        DataManager.instant.currentUnitsData[unit] = data;
        return unit;
    }

    /// <summary>Puts the unit on the square of data, named after its element and square.</summary>
    public void Place(UnitsData data)
    {
        gameObject.name = Singleton<TElementManager>.Instance.GetItem(data.type, true).elementName + "_" + data.x + "_" + data.y;
        transform.position = Board.World(data.x, data.y);
    }

    /// <summary>Moves toward the square (x, y), offset sideways by offset; true once there.</summary>
    public bool MoveTo(int x, int y, float offset)
    {
        Vector3 target = Board.World(x, y) + new Vector3(offset, 0, 0);
        Vector3 delta = target - transform.position;
        float step = MoveSpeed * Time.deltaTime;
        if (delta.magnitude <= step)
        {
            transform.position = target;
            return true;
        }
        transform.position += delta / delta.magnitude * step;
        return false;
    }
}
