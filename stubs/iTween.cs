// Stand-in for the iTween tweening plug-in: Hash, MoveTo, RotateTo and ValueTo with time,
// easetype (linear, easeOutBack, easeInExpo), looptype (none, loop, pingPong), onupdate and
// oncomplete with their targets, and ignoretimescale. A new tween of the same kind on the same
// object replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutBack, easeInExpo }
    public enum LoopType { none, loop, pingPong }

    string kind;
    Hashtable args;
    Vector3 from, to;
    float time, elapsed;
    bool begun, backward;

    public static Hashtable Hash(params object[] pairs)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < pairs.Length; i += 2) table[pairs[i]] = pairs[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotate", args);
    public static void ValueTo(GameObject target, Hashtable args) => Launch(target, "value", args);

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        foreach (iTween old in target.GetComponents<iTween>())
            if (old.kind == kind) Destroy(old);
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
    }

    float Number(string key, float current) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;
    /// <summary>
    /// The stored value is cast, so an easetype or looptype given as a string, which iTween
    /// accepts, throws InvalidCastException here.
    /// </summary>
    T Option<T>(string key, T fallback) => args.ContainsKey(key) ? (T)args[key] : fallback;

    void Begin()
    {
        begun = true;
        if (kind == "value")
        {
            from = new Vector3(Number("from", 0), 0, 0);
            to = new Vector3(Number("to", 0), 0, 0);
            return;
        }
        from = kind == "move" ? transform.position : transform.eulerAngles;
        to = new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z));
    }

    void Update()
    {
        if (!begun) Begin();
        elapsed += Option("ignoretimescale", false) ? Time.unscaledDeltaTime : Time.deltaTime;
        float t = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time);
        Apply(Ease(backward ? 1 - t : t));
        if (t < 1) return;
        switch (Option("looptype", LoopType.none))
        {
            case LoopType.loop: elapsed = 0; break;
            case LoopType.pingPong: elapsed = 0; backward = !backward; break;
            default:
                Destroy(this);
                if (args.ContainsKey("oncomplete"))
                    Option("oncompletetarget", gameObject).SendMessage((string)args["oncomplete"]);
                break;
        }
    }

    void Apply(float p)
    {
        Vector3 v = from + (to - from) * p;
        if (kind == "move") transform.position = v;
        else if (kind == "rotate") transform.eulerAngles = v;
        else if (args.ContainsKey("onupdate"))
            Option("onupdatetarget", gameObject).SendMessage((string)args["onupdate"], v.x);
    }

    float Ease(float t)
    {
        // Without an easetype the tween is linear here; iTween's own default is easeOutExpo.
        switch (Option("easetype", EaseType.linear))
        {
            case EaseType.easeInExpo: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
            case EaseType.easeOutBack:
                const float s = 1.70158f;
                t -= 1;
                return t * t * ((s + 1) * t + s) + 1;
            default: return t;
        }
    }
}
