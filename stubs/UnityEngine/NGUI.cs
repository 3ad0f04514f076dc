// Stand-in of NGUI (global namespace): the widgets and helpers the app's scripts call, holding
// their values and raising onChange as NGUI does; no drawing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class NGUITools
{
    /// <summary>A copy of prefab named "Name(Clone)", made a child of parent at localPosition zero.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject copy = Scene.Clone(prefab);
        copy.name = prefab.name + "(Clone)";
        if (parent != null) copy.transform.parent = parent.transform;
        copy.transform.localPosition = Vector3.zero;
        copy.transform.localScale = new Vector3(1, 1, 1);
        return copy;
    }
}

public class EventDelegate
{
    public delegate void Callback();

    Callback callback;

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (var d in list)
            if (d.callback == callback) return d;
        var ed = new EventDelegate { callback = callback };
        list.Add(ed);
        return ed;
    }

    internal static void Execute(List<EventDelegate> list)
    {
        foreach (var d in list.ToList())
        {
            try { d.callback(); }
            catch (Exception e) { Scene.Report(e); }
        }
    }

    /// <summary>A copy whose target is the copied script when the target was inside a copied hierarchy.</summary>
    internal EventDelegate Remapped(Dictionary<object, object> map)
    {
        if (callback.Target != null && map.TryGetValue(callback.Target, out object target))
            return new EventDelegate { callback = (Callback)Delegate.CreateDelegate(typeof(Callback), target, callback.Method) };
        return new EventDelegate { callback = callback };
    }
}

public class UITweener : MonoBehaviour
{
    internal float duration, elapsed;
}

public class TweenPosition : UITweener
{
    internal Vector3 from, to;

    /// <summary>
    /// Takes a TweenPosition that must already be on go, so with none this is null and the next
    /// line throws; NGUI's UITweener.Begin adds the component when it is missing.
    /// </summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        var tween = go.GetComponent<TweenPosition>();
        tween.from = go.transform.localPosition;
        tween.to = pos;
        tween.duration = duration;
        tween.elapsed = 0f;
        tween.enabled = true;
        if (duration <= 0f) go.transform.localPosition = pos;
        return tween;
    }

    void Update()
    {
        // Each frame advances a fixed 1/30 second, whereas NGUI's tweens advance by Unity's frame
        // time.
        elapsed += 1f / 30f;
        transform.localPosition = Vector3.Lerp(from, to, duration <= 0f ? 1f : elapsed / duration);
        if (elapsed >= duration - 1e-4f) enabled = false;
    }
}

public class UIRect : MonoBehaviour { }

public class UIWidget : UIRect
{
    int mWidth = 100, mHeight = 100;
    public Color color { get; set; } = new Color(1, 1, 1);
    public int width { get { return mWidth; } }
    public int height { get { return mHeight; } }
    public void SetDimensions(int w, int h) { mWidth = w; mHeight = h; }
}

public class UILabel : UIWidget
{
    public string text { get; set; } = "";
}

public class UIBasicSprite : UIWidget { }

public class UISprite : UIBasicSprite
{
    public string spriteName { get; set; } = "";
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture { get; set; }
}

public class UIInput : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    /// <summary>The label that shows the value, as NGUI's UIInput keeps it.</summary>
    public UILabel label;
    string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            if (value == null) value = "";
            if (mValue == value) return;
            mValue = value;
            if (label != null) label.text = value;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UIWidgetContainer : MonoBehaviour { }

public class UIPopupList : UIWidgetContainer
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    internal readonly List<string> items = new List<string>();
    string mValue;

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value;
            if (value != null) EventDelegate.Execute(onChange);
        }
    }

    /// <summary>As NGUI does, a popup applies the value set before Start, or with none starts on its first item.</summary>
    void Start()
    {
        if (!string.IsNullOrEmpty(mValue)) value = mValue;
        else if (items.Count > 0) value = items[0];
    }

    public void Clear() { items.Clear(); }
    public void AddItem(string text) { items.Add(text); }
}

public class UIToggle : UIWidgetContainer
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public bool startsActive;
    bool? mValue;

    public bool value
    {
        get { return mValue ?? startsActive; }
        set
        {
            if (this.value == value && mValue.HasValue) return;
            bool changed = this.value != value;
            mValue = value;
            if (changed) EventDelegate.Execute(onChange);
        }
    }
}

public class UIButtonColor : UIWidgetContainer { }

public class UIButton : UIButtonColor
{
    public string normalSprite { get; set; } = "";
}

/// <summary>Sends functionName with the button to target; with no target, to the nearest ancestor whose script has that method taking the button.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName = "OnClick";

    internal void Send()
    {
        if (!enabled) return;
        GameObject receiver = target;
        for (Transform t = transform; receiver == null && t != null; t = t.parent)
            if (t.gameObject.Behaviours().Any(b => Scene.HasMethod(b, functionName, typeof(GameObject)))) receiver = t.gameObject;
        if (receiver != null) receiver.SendMessage(functionName, gameObject);
    }
}

public class UIPlayTween : MonoBehaviour
{
    /// <summary>
    /// Empty body, so nothing plays, unlike NGUI, where this starts the tweens the component
    /// targets.
    /// </summary>
    public void Play(bool forward) { }
}

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();
    public OnDragNotification onStoppedMoving;
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class UIPanel : UIRect
{
    public Vector2 clipOffset { get; set; }
}

public class UIGrid : UIWidgetContainer
{
    public bool repositionNow { get; set; }
    /// <summary>
    /// Empty body, so children keep their positions, unlike NGUI, which lays them out in the grid's
    /// cells.
    /// </summary>
    public void Reposition() { }
}

public class UITable : UIWidgetContainer
{
    public bool repositionNow { get; set; }
}
