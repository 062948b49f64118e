using System;
using UnityEngine;

/// <summary>
/// Base of every panel: a plain class reached through Singleton, opened by name through UIMgr. The
/// first ShowUI loads the prefab named like the panel under the UI root and calls Init once; each
/// ShowUI then calls AddEventListener and Refresh, and OnOpenOverEvent once the open tween is over.
/// </summary>
public abstract class APanelBase
{
    /// <summary>Seconds the open tween takes.</summary>
    public const float OpenTweenTime = 0.25f;
    /// <summary>Seconds within which a second click is refused.</summary>
    public const float ClickInterval = 0.3f;

    /// <summary>use mask</summary>
    protected bool isFilm;
    public bool isCommon;
    public bool IsFirstOrder;
    public GameObject m_gameobj;
    /// <summary>The mask behind a panel with isFilm; a click on it reaches OnClick.</summary>
    protected GameObject alx;
    public AccountBaseGroup accountGroup = new AccountBaseGroup();
    public Action<APanelBase> OnCloseDoneCallBack;
    public string UIName;

    private bool isInit;
    private float openTweenLeft = -1;
    private float lastClickTime = float.MinValue;

    public Transform Trans
    {
        get { return m_gameobj == null ? null : m_gameobj.transform; }
    }

    public bool IsOpen { get; private set; }

    public virtual void ShowUI(string uiName, bool isPlayTween = true)
    {
        UIName = uiName;
        if (!isInit)
        {
            GameObject prefab = Resources.Load<GameObject>("UI/" + uiName);
            m_gameobj = UnityEngine.Object.Instantiate(prefab);
            m_gameobj.name = uiName;
            m_gameobj.transform.SetParent(Singleton<UIMgr>.Instance.UIRoot.transform, false);
            if (isFilm)
            {
                alx = UIUtility.Control("alx", m_gameobj);
                UIUtility.BindClickEvent(alx, OnClick);
            }
            isInit = true;
            Init();
        }
        m_gameobj.SetActive(true);
        IsOpen = true;
        Singleton<UIMgr>.Instance.OnPanelOpen(this);
        AddEventListener();
        Refresh();
        openTweenLeft = isPlayTween ? OpenTweenTime : 0;
        if (!isPlayTween)
            FinishOpen();
    }

    private void FinishOpen()
    {
        openTweenLeft = -1;
        OnOpenOverEvent();
    }

    /// <summary>Called by UIMgr each frame while the panel is open.</summary>
    public void Tick(float deltaTime)
    {
        if (openTweenLeft >= 0)
        {
            openTweenLeft -= deltaTime;
            if (openTweenLeft < 0)
                FinishOpen();
        }
        if (IsOpen)
            Update();
    }

    public virtual void Init() { }

    public virtual void AddEventListener() { }

    public virtual void RemoveEventListener() { }

    public virtual void Refresh() { }

    public virtual void RefreshLabel() { }

    public virtual void OnClick(GameObject obj) { }

    public virtual void OnHandle(BaseEvent evt) { }

    public virtual void OnOpenOverEvent() { }

    public virtual void Update() { }

    public virtual void OnDisable() { }

    public virtual void CloseUI()
    {
        CloseUINow();
    }

    public void CloseUINow()
    {
        if (!IsOpen)
            return;
        IsOpen = false;
        openTweenLeft = -1;
        RemoveEventListener();
        OnDisable();
        m_gameobj.SetActive(false);
        Singleton<UIMgr>.Instance.OnPanelClose(this);
        if (OnCloseDoneCallBack != null)
            OnCloseDoneCallBack(this);
    }

    public virtual void Destroy()
    {
        CloseUINow();
        if (m_gameobj != null)
            UnityEngine.Object.Destroy(m_gameobj);
        m_gameobj = null;
        isInit = false;
    }

    /// <summary>Refuses a second click within ClickInterval seconds of the last accepted one.</summary>
    public bool CanClick()
    {
        if (Time.realtimeSinceStartup - lastClickTime < ClickInterval)
            return false;
        lastClickTime = Time.realtimeSinceStartup;
        return true;
    }

    public GameObject Control(string name)
    {
        return UIUtility.Control(name, m_gameobj);
    }

    public T GetComponent<T>(string name) where T : Component
    {
        return UIUtility.GetComponent<T>(Trans, name);
    }
}
