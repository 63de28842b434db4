// Stand-in for iTween (the tweening library): MoveTo, MoveFrom, ScaleTo, RotateTo and Stop as the scripts call
// them. Each tween is an iTween component on its target that moves the value linearly, frame by frame, from where
// it is when the "delay" has passed to the target over "time" seconds; "easetype" is accepted and ignored.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    // "move", "scale" or "rotate".
    public string type;
    public bool isLocal;
    public Vector3 from;
    public Vector3 to;
    public float time;
    public float delay;

    private float elapsed;
    private bool running;
    private bool stopped;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hashtable = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hashtable[args[i]] = args[i + 1];
        }
        return hashtable;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, "move", args, (Vector3)Arg(args, "position"));
    }

    public static void MoveFrom(GameObject target, Hashtable args)
    {
        bool local = IsLocal(args);
        Vector3 home = local ? target.transform.localPosition : target.transform.position;
        // The object jumps to the given position at once and travels back to where it was.
        Write(target.transform, "move", local, (Vector3)Arg(args, "position"));
        Launch(target, "move", args, home);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, "scale", args, (Vector3)Arg(args, "scale"));
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, "rotate", args, (Vector3)Arg(args, "rotation"));
    }

    public static void Stop(GameObject target)
    {
        foreach (Component component in target.GetComponents(typeof(iTween)))
        {
            ((iTween)component).Finish();
        }
    }

    private static void Launch(GameObject target, string type, Hashtable args, Vector3 to)
    {
        iTween tween = (iTween)target.AddComponent(typeof(iTween));
        tween.type = type;
        tween.isLocal = IsLocal(args);
        tween.to = to;
        object time = Arg(args, "time");
        tween.time = time == null ? 1f : Convert.ToSingle(time);
        object delay = Arg(args, "delay");
        tween.delay = delay == null ? 0f : Convert.ToSingle(delay);
    }

    // Keys are matched without regard to case ("easeType" and "easetype" are the same key).
    private static object Arg(Hashtable args, string key)
    {
        foreach (DictionaryEntry entry in args)
        {
            if (string.Equals(entry.Key as string, key, StringComparison.OrdinalIgnoreCase))
            {
                return entry.Value;
            }
        }
        return null;
    }

    private static bool IsLocal(Hashtable args)
    {
        object value = Arg(args, "islocal");
        return value != null && Convert.ToBoolean(value);
    }

    private static Vector3 Read(Transform transform, string type, bool local)
    {
        if (type == "scale")
        {
            return transform.localScale;
        }
        if (type == "rotate")
        {
            return local ? transform.localEulerAngles : transform.eulerAngles;
        }
        return local ? transform.localPosition : transform.position;
    }

    private static void Write(Transform transform, string type, bool local, Vector3 value)
    {
        if (type == "scale")
        {
            transform.localScale = value;
        }
        else if (type == "rotate")
        {
            if (local)
            {
                transform.localEulerAngles = value;
            }
            else
            {
                transform.eulerAngles = value;
            }
        }
        else if (local)
        {
            transform.localPosition = value;
        }
        else
        {
            transform.position = value;
        }
    }

    // Angles take the shorter way round.
    private static float LerpAngle(float a, float b, float t)
    {
        float delta = (b - a) % 360f;
        if (delta > 180f)
        {
            delta -= 360f;
        }
        else if (delta < -180f)
        {
            delta += 360f;
        }
        return a + delta * t;
    }

    private void Finish()
    {
        stopped = true;
        Destroy(this);
    }

    private void Update()
    {
        if (stopped)
        {
            return;
        }
        elapsed += Time.deltaTime;
        if (!running)
        {
            if (elapsed < delay)
            {
                return;
            }
            elapsed -= delay;
            running = true;
            from = Read(transform, type, isLocal);
            // A newer tween of the same kind on the object replaces the older one.
            foreach (Component component in gameObject.GetComponents(typeof(iTween)))
            {
                iTween other = (iTween)component;
                if (other != this && other.running && !other.stopped && other.type == type)
                {
                    other.Finish();
                }
            }
        }
        float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
        Vector3 value;
        if (type == "rotate")
        {
            value = new Vector3(LerpAngle(from.x, to.x, t), LerpAngle(from.y, to.y, t), LerpAngle(from.z, to.z, t));
        }
        else
        {
            value = from + (to - from) * t;
        }
        Write(transform, type, isLocal, t >= 1f ? to : value);
        if (t >= 1f)
        {
            Finish();
        }
    }
}
