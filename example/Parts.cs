// Small builders shared by the scene and prefab builders: plain objects, the interface camera,
// touch buttons and blank placeholders for missing art and sound.
using UnityEngine;

public static class Parts
{
    /// <summary>Layer the interface ray cast sees (InteractiveScene's mask 5120 holds 10 and 12).</summary>
    public const int InterfaceLayer = 10;

    public static GameObject Obj(string name, Transform parent = null, Vector3 localPos = default(Vector3))
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = localPos;
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, Vector3 localPos = default(Vector3)) where T : Component
    {
        return Obj(name, parent, localPos).AddComponent<T>();
    }

    /// <summary>"InterfaceCamera": orthographic, one world unit per screen pixel at 480x320, so a
    /// touch at (x, y) hits what lies at world (x, y).</summary>
    public static RayCastManager InterfaceCamera()
    {
        var cam = Add<Camera>("InterfaceCamera", null, new Vector3(240, 160, -100));
        cam.orthographic = true;
        cam.orthographicSize = 160;
        return cam.gameObject.AddComponent<RayCastManager>();
    }

    /// <summary>A touch button at world (x, y) on the interface layer with a box collider of the
    /// given size; a RollOverButton gets on/off state renderers.</summary>
    public static T Button<T>(string name, Transform parent, Vector3 pos, float size = 40) where T : InteractiveGameObject
    {
        var go = Obj(name, parent);
        go.transform.position = pos;
        go.layer = InterfaceLayer;
        go.AddComponent<BoxCollider>().size = new Vector3(size, size, 1);
        T button = go.AddComponent<T>();
        if (button is RollOverButton roll)
        {
            roll.onState = Blank("on", go.transform);
            roll.offState = Blank("off", go.transform);
        }
        return button;
    }

    /// <summary>A renderer with a plain material.</summary>
    public static Renderer Blank(string name, Transform parent = null, Vector3 localPos = default(Vector3))
    {
        var r = Add<MeshRenderer>(name, parent, localPos);
        r.material = new Material();
        return r;
    }

    /// <summary>An AudioSource with a blank clip on the object.</summary>
    public static AudioSource Sound(GameObject go)
    {
        var s = go.AddComponent<AudioSource>();
        s.clip = new AudioClip();
        return s;
    }

    /// <summary>A bitmap text display with a plain material.</summary>
    public static TextDisplay Text(string name, Transform parent, Vector3 localPos, string text = null)
    {
        var t = Add<TextDisplay>(name, parent, localPos);
        t.material = new Material();
        if (text != null)
        {
            t.displayText = text;
            t.drawOnAwake = true;
        }
        return t;
    }
}
