using UnityEngine;

/// <summary>
/// Base of list items and pages: a plain class bound to a GameObject with setObj, filled with
/// Refresh from a data row.
/// </summary>
public abstract class AItemBase
{
    public GameObject m_gameobj;
    private float lastClickTime = float.MinValue;

    public Transform Trans
    {
        get { return m_gameobj == null ? null : m_gameobj.transform; }
    }

    /// <summary>Shows or hides the item's root.</summary>
    public bool IsActive
    {
        get { return m_gameobj != null && m_gameobj.activeSelf; }
        set { if (m_gameobj != null) m_gameobj.SetActive(value); }
    }

    public virtual void setObj(GameObject obj)
    {
        m_gameobj = obj;
    }

    public virtual void AddEventListener() { }

    public virtual void RemoveEventListener() { }

    public virtual void Refresh<T>(T data) { }

    public virtual void Refresh() { }

    public virtual void getPara(object args) { }

    public virtual void OnClick(GameObject obj) { }

    public virtual void RefreshLabel() { }

    public virtual void CloseUI() { }

    public virtual void Update() { }

    public virtual void Destroy()
    {
        RemoveEventListener();
        if (m_gameobj != null)
            Object.Destroy(m_gameobj);
        m_gameobj = null;
    }

    /// <summary>Refuses a second click within APanelBase.ClickInterval seconds of the last one.</summary>
    public bool CanClick()
    {
        if (Time.realtimeSinceStartup - lastClickTime < APanelBase.ClickInterval)
            return false;
        lastClickTime = Time.realtimeSinceStartup;
        return true;
    }
}
