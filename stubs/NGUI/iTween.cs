// Stand-in for iTween (outside code): ValueTo eases a number from "from" to "to" over "time" seconds of game time,
// sending "onupdate" with the value to "onupdatetarget" every frame and "oncomplete" to "oncompletetarget" at the
// end (both targets default to the tweened object). The tween is a component on that object, run by its Update.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
    float from, to, time, elapsed;
    EaseType? ease;
    string onUpdate, onComplete;
    GameObject updateTarget, completeTarget;

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween t = target.AddComponent<iTween>();
        t.from = Number(args, "from", 0f);
        t.to = Number(args, "to", 0f);
        t.time = Number(args, "time", 1f);
        object ease = args["easetype"];
        t.ease = ease is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)ease, true) : ease as EaseType?;
        t.onUpdate = args["onupdate"] as string;
        t.onComplete = args["oncomplete"] as string;
        t.updateTarget = args["onupdatetarget"] as GameObject ?? target;
        t.completeTarget = args["oncompletetarget"] as GameObject ?? target;
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args[key] == null ? fallback : Convert.ToSingle(args[key], CultureInfo.InvariantCulture);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time <= 0f ? 1f : Math.Min(1f, elapsed / time);
        float eased = ease == EaseType.easeInQuart ? t * t * t * t : t; // linear without an ease type
        if (onUpdate != null && updateTarget != null)
            updateTarget.SendMessage(onUpdate, from + (to - from) * eased);
        if (t < 1f)
            return;
        Destroy(this);
        if (onComplete != null && completeTarget != null)
            completeTarget.SendMessage(onComplete);
    }

    public enum EaseType
    {
        easeInQuart,
    }
}
