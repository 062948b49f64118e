// Stand-in for NGUI: widgets, panels, anchors, the root and the camera. Widgets hold their state
// (text, sprite, texture, colour, alpha, depth, anchors); nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public void Set(float relative, float absolute)
        {
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();

    // Set by UpdateAnchors: the left edge follows the left anchor's target and offset.
    public Vector2 anchoredOffset;

    public void UpdateAnchors()
    {
        anchoredOffset = new Vector2(leftAnchor.absolute, bottomAnchor.absolute);
    }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    // Sizes the widget to its content; a blank widget keeps its size, a texture takes its own.
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text = "";
    public Color effectColor = Color.black;
    public int maxLineCount;
}

public class UISprite : UIWidget
{
    // Every sprite of the stand-in's atlas is this many pixels square.
    public const int AtlasSpriteSize = 100;

    public string spriteName = "";

    public override void MakePixelPerfect()
    {
        width = AtlasSpriteSize;
        height = AtlasSpriteSize;
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;

    public override void MakePixelPerfect()
    {
        if (mainTexture == null) return;
        width = mainTexture.width;
        height = mainTexture.height;
    }
}

public class UIPanel : UIRect
{
    public float alpha = 1f;
    public int depth;
}

public class UIAnchor : MonoBehaviour
{
    public Vector2 pixelOffset;
}

public class UIRoot : MonoBehaviour
{
    public int activeHeight = 1080;
}

public class UICamera : MonoBehaviour
{
    public static Camera currentCamera;

    // NGUI's event delivery: sends the named event (OnClick, OnPress, …) to the object.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj);
    }
}

public class UIScrollView : MonoBehaviour
{
    public Vector3 scrollOffset;

    public void ResetPosition() { scrollOffset = Vector3.zero; }
}

// Keeps the last paragraphs and shows the newest ones that fit in its label.
public class UITextList : MonoBehaviour
{
    public UILabel textLabel;
    public int paragraphHistory = 100;
    public int visibleLines = 10;
    public readonly List<string> paragraphs = new List<string>();

    public void Add(string text)
    {
        paragraphs.Add(text);
        if (paragraphs.Count > paragraphHistory) paragraphs.RemoveAt(0);
        if (textLabel == null) textLabel = GetComponent<UILabel>();
        if (textLabel == null) return;
        int start = System.Math.Max(0, paragraphs.Count - visibleLines);
        textLabel.text = string.Join("\n", paragraphs.GetRange(start, paragraphs.Count - start));
    }
}

public static class NGUIMath
{
    // 0xRRGGBBAA to a colour.
    public static Color HexToColor(uint val)
    {
        return new Color(((val >> 24) & 0xFF) / 255f, ((val >> 16) & 0xFF) / 255f, ((val >> 8) & 0xFF) / 255f, (val & 0xFF) / 255f);
    }
}
