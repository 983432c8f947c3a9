// Replacement for the NGUI UI library (not NGUI itself): the widgets and helpers the game calls, as
// plain components that hold their state. Nothing is drawn: UIPanel stands in for the renderer and
// UIPlayTween only records what it was asked to play. UIGrid's Update lays its active children out
// in a column when repositionNow is set. NGUITools mirrors NGUI 3.x: AddChild instantiates a prefab
// under a parent, Destroy detaches a GameObject from its parent before destroying it.
using UnityEngine;

namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text { get; set; } = "";
}

public class UISprite : UIWidget
{
    public string spriteName { get; set; } = "";
    public UIAtlas atlas { get; set; }
}

// A sprite atlas; it has only the name of its GameObject.
public class UIAtlas : MonoBehaviour
{
}

public class UIInput : MonoBehaviour
{
    public string value { get; set; } = "";
}

public class UIToggle : MonoBehaviour
{
    public bool value { get; set; }
}

public class UIButton : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
    // NGUI's panel redraws its widgets here; this stand-in draws nothing.
    public void Update()
    {
    }
}

public class UIGrid : MonoBehaviour
{
    public bool repositionNow;
    public float cellHeight = 100f;

    void Update()
    {
        if (!repositionNow)
            return;
        repositionNow = false;
        int row = 0;
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
                child.localPosition = new Vector3(0f, -cellHeight * row++, 0f);
        }
    }
}

public class UIPlayTween : MonoBehaviour
{
    public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;
    public bool? lastPlayed;

    // Records the call (no animation is played).
    public void Play(bool forward)
    {
        lastPlayed = forward;
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
            go.SetActive(state);
    }

    // A copy of the prefab under parent, at its origin with no rotation, unit scale and its layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    // A Transform stands for its GameObject; a GameObject leaves its parent at once, so the parent's
    // childCount drops before the end-of-frame Destroy takes effect.
    public static void Destroy(Object obj)
    {
        if (obj == null)
            return;
        if (obj is Transform t)
            obj = t.gameObject;
        if (obj is GameObject go)
            go.transform.parent = null;
        Object.Destroy(obj);
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform)
            SetLayer(child.gameObject, layer);
    }

    // The first T on t or its ancestors.
    public static T FindInParents<T>(Transform t) where T : Component
    {
        for (Transform current = t; current != null; current = current.parent)
        {
            T found = current.GetComponent<T>();
            if (found != null)
                return found;
        }
        return null;
    }
}
