// Stand-in for iTween (Bob Berkebile's tween library): each call adds an iTween component to the target, which runs on the stand-in's frames and sends its callbacks as messages.
using System;
using System.Collections;
using System.Collections.Generic;
using StandIn.Tweening;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad,
        easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart,
        easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine,
        easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc,
        linear,
        spring,
        easeInBounce, easeOutBounce, easeInOutBounce,
        easeInBack, easeOutBack, easeInOutBack,
        easeInElastic, easeOutElastic, easeInOutElastic,
        punch
    }

    // ---- Arguments ----

    // Builds the argument table from name/value pairs: Hash("time", 1f, "delay", 0.5f).
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(args.Length / 2);
        // An odd number of arguments drops the last one here. Real iTween logs an error and
        // returns null instead.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    // ---- Move ----

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    // Keys: position (Vector3 or Transform) or path (Vector3[]; movetopath, default true, starts
    // the path from where the object is), islocal.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "move", "to");
    }

    public static void MoveBy(GameObject target, Vector3 amount, float time)
    {
        MoveBy(target, Hash("amount", amount, "time", time));
    }

    // Key: amount, along the object's own axes.
    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, args, "move", "by");
    }

    // ---- Scale ----

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    // Key: scale (Vector3 or Transform).
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "scale", "to");
    }

    // Sets the scale to `scale` at once and tweens it back to the scale it had.
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        args = Clean(args);
        Vector3 original = target.transform.localScale;
        target.transform.localScale = ReadVector(args["scale"], original, true);
        args["scale"] = original;
        Launch(target, args, "scale", "to");
    }

    // Key: amount, added to the scale.
    public static void ScaleAdd(GameObject target, Hashtable args)
    {
        Launch(target, args, "scale", "add");
    }

    public static void PunchScale(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Hash("amount", amount, "time", time), "punch", "scale");
    }

    // ---- Rotate ----

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        RotateTo(target, Hash("rotation", rotation, "time", time));
    }

    // Key: rotation (euler angles or Transform), islocal. Each axis turns the short way round.
    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "rotate", "to");
    }

    // ---- Color, audio, values ----

    // Tints the sprite renderers (their color) and other renderers (their material color) of
    // the object and its children.
    public static void ColorTo(GameObject target, Color color, float time)
    {
        Launch(target, Hash("color", color, "time", time), "color", "to");
    }

    public static void AudioTo(GameObject target, float volume, float pitch, float time)
    {
        Launch(target, Hash("volume", volume, "pitch", pitch, "time", time), "audio", "to");
    }

    // Keys: from, to (float); onupdate is sent the current value each frame.
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "value", "to");
    }

    // ---- Control ----

    // Stops and removes every tween on the object.
    public static void Stop(GameObject target)
    {
        if (target == null) return;
        foreach (var tween in running.ToArray())
        {
            if (tween != null && tween.owner == target) tween.Dispose();
        }
    }

    public static void StopByName(string name)
    {
        foreach (var tween in running.ToArray())
        {
            if (tween != null && tween.tweenName == name) tween.Dispose();
        }
    }

    // Pauses every tween everywhere until Resume().
    public static void Pause()
    {
        foreach (var tween in running) tween.paused = true;
    }

    public static void Resume()
    {
        foreach (var tween in running) tween.paused = false;
    }

    // ---- The running tweens ----

    static readonly List<iTween> running = new List<iTween>();

    GameObject owner;
    Hashtable args;
    string type;
    string method;
    string tweenName;
    float time = 1f;
    float delay;
    float speed;
    Curve curve = Curve.OutExpo;
    bool ignoreTimeScale;
    bool isLocal;

    bool started;
    bool paused;
    bool finished;
    float elapsed;
    Action<float> render;     // applies the eased fraction
    Func<float> distance;     // for "speed": how far the tween goes

    static void Launch(GameObject target, Hashtable args, string type, string method)
    {
        if (target == null) return;
        var tween = target.AddComponent<iTween>();
        tween.owner = target;
        tween.args = Clean(args);
        tween.type = type;
        tween.method = method;
        tween.ReadSettings();
        running.Add(tween);
        // Subscribing again is harmless; this way only a used engine listens.
        StandIn.Player.OnUpdate -= UpdateAll;
        StandIn.Player.OnUpdate += UpdateAll;
        StandIn.Player.OnReset -= running.Clear;
        StandIn.Player.OnReset += running.Clear;
    }

    // A copy with lower-case keys, so "easeType" and "easetype" are the same key.
    static Hashtable Clean(Hashtable args)
    {
        var clean = new Hashtable();
        if (args == null) return clean;
        foreach (DictionaryEntry entry in args)
        {
            clean[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
        }
        return clean;
    }

    /// <summary>
    /// Only these keys are read. looptype is ignored, so every tween here runs once, while iTween
    /// also loops or ping-pongs.
    /// </summary>
    void ReadSettings()
    {
        tweenName = args["name"] as string;
        if (args.Contains("time")) time = Convert.ToSingle(args["time"]);
        if (args.Contains("delay")) delay = Convert.ToSingle(args["delay"]);
        if (args.Contains("speed")) speed = Convert.ToSingle(args["speed"]);
        if (args.Contains("easetype")) curve = ToCurve(args["easetype"]);
        if (args.Contains("ignoretimescale")) ignoreTimeScale = (bool)args["ignoretimescale"];
        if (args.Contains("islocal")) isLocal = (bool)args["islocal"];
    }

    static Curve ToCurve(object value)
    {
        EaseType ease = value is EaseType e ? e : (EaseType)Enum.Parse(typeof(EaseType), value.ToString(), true);
        switch (ease)
        {
            case EaseType.linear: return Curve.Linear;
            case EaseType.spring: return Curve.OutBack;     // nearest: overshoots and settles
            case EaseType.punch: return Curve.OutElastic;
            default: return (Curve)Enum.Parse(typeof(Curve), ease.ToString().Substring("ease".Length));
        }
    }

    static void UpdateAll()
    {
        foreach (var tween in running.ToArray())
        {
            if (tween == null)
            {
                running.Remove(tween);     // the component or its object was destroyed
                continue;
            }
            if (tween.paused || !tween.isActiveAndEnabled) continue;
            try
            {
                tween.Step(tween.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                tween.Dispose();
            }
        }
    }

    void Step(float dt)
    {
        if (!started)
        {
            delay -= dt;
            if (delay > 0f) return;
            // No onstart message is sent here, although iTween sends one when a tween begins.
            Begin();
            dt = -delay;
        }
        elapsed += dt;
        float fraction = time <= 0f ? 1f : Math.Min(elapsed / time, 1f);
        render(type == "punch" ? fraction : EaseMath.Evaluate(curve, fraction));
        // onupdate is sent only by ValueTo here, whereas iTween sends it every frame for every
        // tween type, with onupdateparams for the non-value ones.
        if (type == "value") Send("onupdate", current);
        if (fraction >= 1f)
        {
            Dispose();
            Send("oncomplete", args["oncompleteparams"]);
        }
    }

    // Removes the component; no more frames or callbacks.
    void Dispose()
    {
        if (finished) return;
        finished = true;
        running.Remove(this);
        Destroy(this);
    }

    // Sends the callback message named by args[key] to args[key + "target"] or this object.
    void Send(string key, object value)
    {
        var methodName = args[key] as string;
        if (string.IsNullOrEmpty(methodName)) return;
        var receiver = args[key + "target"] as GameObject ?? owner;
        if (receiver == null) return;
        receiver.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
    }

    // ---- Start: read the start values and build the renderer ----

    object current;     // ValueTo's value this frame

    void Begin()
    {
        started = true;
        // A newer tween of the same kind takes over from one still running on this object.
        foreach (var other in running.ToArray())
        {
            if (other != this && other != null && other.owner == owner && other.started && !other.finished
                && other.type == type && other.method == method && type != "value")
            {
                other.Dispose();
            }
        }

        Transform t = transform;
        switch (type + " " + method)
        {
            case "move to":
                BeginMoveTo(t);
                break;
            case "move by":
                {
                    Vector3 from = t.position;
                    Vector3 by = t.rotation * ReadVector(args["amount"], Vector3.zero, false);
                    render = f => t.position = TweenLerp(from, from + by, f);
                    distance = () => by.magnitude;
                    break;
                }
            case "scale to":
                {
                    Vector3 from = t.localScale;
                    Vector3 to = ReadVector(args["scale"], from, true);
                    render = f => t.localScale = TweenLerp(from, to, f);
                    distance = () => (to - from).magnitude;
                    break;
                }
            case "scale add":
                {
                    Vector3 from = t.localScale;
                    Vector3 to = from + ReadVector(args["amount"], Vector3.zero, false);
                    render = f => t.localScale = TweenLerp(from, to, f);
                    distance = () => (to - from).magnitude;
                    break;
                }
            case "punch scale":
                {
                    Vector3 from = t.localScale;
                    Vector3 amount = ReadVector(args["amount"], Vector3.zero, false);
                    render = f => t.localScale = from + amount * EaseMath.DecayingWave(f, 3f);
                    distance = () => amount.magnitude;
                    break;
                }
            case "rotate to":
                {
                    Vector3 from = isLocal ? t.localEulerAngles : t.eulerAngles;
                    Vector3 to = args["rotation"] is Transform r
                        ? (isLocal ? r.localEulerAngles : r.eulerAngles)
                        : ReadVector(args["rotation"], from, false);
                    // Each axis goes the short way round: from 350 to 10 is +20 degrees.
                    to = new Vector3(from.x + ShortTurn(from.x, to.x),
                        from.y + ShortTurn(from.y, to.y), from.z + ShortTurn(from.z, to.z));
                    render = f =>
                    {
                        if (isLocal) t.localEulerAngles = TweenLerp(from, to, f);
                        else t.eulerAngles = TweenLerp(from, to, f);
                    };
                    distance = () => (to - from).magnitude;
                    break;
                }
            case "color to":
                BeginColorTo();
                break;
            case "audio to":
                {
                    var source = GetComponent<AudioSource>();
                    if (source == null)
                    {
                        render = f => { };
                        break;
                    }
                    float fromVolume = source.volume, fromPitch = source.pitch;
                    float toVolume = Convert.ToSingle(args["volume"]), toPitch = Convert.ToSingle(args["pitch"]);
                    render = f =>
                    {
                        source.volume = fromVolume + (toVolume - fromVolume) * f;
                        source.pitch = fromPitch + (toPitch - fromPitch) * f;
                    };
                    distance = () => Math.Abs(toVolume - fromVolume);
                    break;
                }
            case "value to":
                {
                    // Only float from/to values work here. iTween's ValueTo also tweens Vector2,
                    // Vector3, Color and Rect.
                    float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
                    render = f => current = from + (to - from) * f;
                    distance = () => Math.Abs(to - from);
                    break;
                }
            default:
                render = f => { };
                break;
        }
        if (speed > 0f && distance != null) time = distance() / speed;
    }

    void BeginMoveTo(Transform t)
    {
        Vector3 from = isLocal ? t.localPosition : t.position;
        Vector3[] points;
        if (args["path"] is Vector3[] path)
        {
            bool moveToPath = !args.Contains("movetopath") || (bool)args["movetopath"];
            var list = new List<Vector3>();
            if (moveToPath) list.Add(from);
            list.AddRange(path);
            points = list.ToArray();
        }
        else
        {
            Vector3 to = args["position"] is Transform p
                ? (isLocal ? p.localPosition : p.position)
                : ReadVector(args["position"], from, false);
            points = new[] { from, to };
        }
        render = f =>
        {
            Vector3 position = PathPoint(points, f);
            if (isLocal) t.localPosition = position;
            else t.position = position;
        };
        distance = () => PathLength(points);
    }

    void BeginColorTo()
    {
        Color to = (Color)args["color"];
        var sprites = GetComponentsInChildren<SpriteRenderer>();
        var renderers = GetComponentsInChildren<Renderer>();
        var setters = new List<Action<float>>();
        foreach (var sprite in sprites)
        {
            Color from = sprite.color;
            setters.Add(f => sprite.color = from + (to - from) * f);
        }
        foreach (var renderer in renderers)
        {
            if (renderer is SpriteRenderer || renderer.material == null) continue;
            Material material = renderer.material;
            Color from = material.color;
            setters.Add(f => material.color = from + (to - from) * f);
        }
        render = f =>
        {
            foreach (var set in setters) set(f);
        };
    }

    // ---- Value helpers ----

    // A Vector3 (or Transform: its scale or position) from an argument; `fallback` if absent.
    static Vector3 ReadVector(object value, Vector3 fallback, bool scale)
    {
        if (value is Vector3 v) return v;
        if (value is Vector2 v2) return v2;
        if (value is Transform t) return scale ? t.localScale : t.position;
        return fallback;
    }

    static Vector3 TweenLerp(Vector3 a, Vector3 b, float f) => a + (b - a) * f;

    // The turn from angle a to angle b the short way round, in -180..180 degrees.
    static float ShortTurn(float a, float b)
    {
        float turn = (b - a) % 360f;
        if (turn > 180f) turn -= 360f;
        if (turn < -180f) turn += 360f;
        return turn;
    }

    // A point on the smooth curve (Catmull-Rom) through the points, at fraction f of the way.
    static Vector3 PathPoint(Vector3[] points, float f)
    {
        if (points.Length == 1) return points[0];
        if (points.Length == 2) return TweenLerp(points[0], points[1], f);
        int segments = points.Length - 1;
        float u = Mathf.Clamp(f, 0f, 1f) * segments;
        int i = Math.Min((int)u, segments - 1);
        float s = u - i;
        Vector3 p1 = points[i], p2 = points[i + 1];
        Vector3 p0 = i > 0 ? points[i - 1] : p1 - (p2 - p1);
        Vector3 p3 = i + 2 < points.Length ? points[i + 2] : p2 + (p2 - p1);
        return 0.5f * (2f * p1 + (p2 - p0) * s + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (s * s)
            + (3f * p1 - p0 - 3f * p2 + p3) * (s * s * s));
    }

    static float PathLength(Vector3[] points)
    {
        const int samples = 20;
        float length = 0f;
        Vector3 previous = PathPoint(points, 0f);
        int count = samples * Math.Max(1, points.Length - 1);
        for (int i = 1; i <= count; i++)
        {
            Vector3 next = PathPoint(points, (float)i / count);
            length += (next - previous).magnitude;
            previous = next;
        }
        return length;
    }
}
