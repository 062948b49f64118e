// Stand-in for NGUI: EventDelegate lists, UIEventListener (how a click reaches the game), and the
// input and progress controls whose value setters fire onChange.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    public void Execute() { if (callback != null) callback(); }

    /// <summary>
    /// Unlike NGUI, whose Add returns the entry already in the list when the same callback was
    /// added before, this stub appends a new entry each time, so a callback added twice runs twice;
    /// a null list throws here, where NGUI logs a warning and returns null.
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray()) del.Execute();
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    void OnClick() { if (onClick != null) onClick(gameObject); }

    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public int characterLimit;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string mValue = "";
    string mDefaultText = "";

    // An empty input shows its default text as soon as it is set.
    public string defaultText
    {
        get { return mDefaultText; }
        set
        {
            mDefaultText = value ?? "";
            if (label != null && mValue.Length == 0) label.text = mDefaultText;
        }
    }

    // The label is the child "Label", as NGUI's input prefab has it.
    void Awake()
    {
        if (label != null) return;
        Transform child = transform.Find("Label");
        if (child != null) label = child.GetComponent<UILabel>();
    }

    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
            if (v == mValue) return;
            mValue = v;
            if (label != null) label.text = v.Length == 0 ? defaultText : v;
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }
}

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    float mValue;

    public float value
    {
        get { return mValue; }
        set { Set(value, true); }
    }

    public void Set(float val, bool notify = true)
    {
        val = Mathf.Clamp01(val);
        if (val == mValue) return;
        mValue = val;
        if (!notify) return;
        current = this;
        EventDelegate.Execute(onChange);
        current = null;
    }
}

public class UISlider : UIProgressBar { }
