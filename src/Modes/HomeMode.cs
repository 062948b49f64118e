/*
 * Enter builds the home under a new root: one prefab per element, loaded from Resources by its
 * table ID and wrapped in an Entity, then a tilted camera rig with ViewSwing holding the main
 * camera. The static instant points at the latest entered home, and GetEntity finds an entity by
 * element id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The home: the player's buildings and guards as entities in rows, and the camera rig that tilts
/// with a drag (ViewSwing).
/// </summary>
public class HomeMode : BaseMode
{
    public static HomeMode instant;
    private readonly List<Entity> entities = new List<Entity>();

    public override void Enter()
    {
        instant = this;
        root = new GameObject("Home");
        int i = 0;
        foreach (ElementDataInfo info in Singleton<ElementModel>.Instance.GetAllElements)
        {
            // A missing prefab makes Instantiate throw, ending Enter partway.
            GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Entity/" + info.Table.ID));
            go.name = "Entity_" + info.OnlyId;
            go.transform.SetParent(root.transform, false);
            // Four per row, four units apart: the sixth element (i = 5) sits at x 4, z 4.
            go.transform.position = new Vector3(i % 4 * 4, 0, i / 4 * 4);
            Entity entity = go.AddComponent<Entity>();
            entity.info = info;
            entity.Refresh();
            entities.Add(entity);
            i++;
        }
        GameObject rig = new GameObject("CameraRig");
        rig.transform.SetParent(root.transform, false);
        rig.transform.eulerAngles = new Vector3(45, 45, 0);
        ViewSwing swing = rig.AddComponent<ViewSwing>();
        swing.canConctrol = true;
        swing.loadingFinished = true;
        swing.offfset = 0.05f;
        swing.LRrate = 10f;
        swing.TDrate = 10f;
        swing.ReturnRate = 0.1f;
        GameObject cam = new GameObject("Main Camera");
        cam.transform.SetParent(rig.transform, false);
        cam.AddComponent<Camera>();
        canControl = true;
    }

    public override void Exit()
    {
        entities.Clear();
        base.Exit();
    }

    public Entity GetEntity(long onlyId)
    {
        return entities.Find(e => e.info.OnlyId == onlyId);
    }
}
