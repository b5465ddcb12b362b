// Stand-in for LeanTween (Dented Pixel's tween library): delayed calls and moves that run on the stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeanTween
{
    static readonly List<LTDescr> running = new List<LTDescr>();

    // Calls `callback` once `delayTime` seconds of game time have passed.
    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        var descr = new LTDescr(null, delayTime);
        descr.setOnComplete(callback);
        return Add(descr);
    }

    // Moves the object's position to `to` over `time` seconds (linear).
    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        var descr = new LTDescr(gameObject, time);
        Transform transform = gameObject.transform;
        Vector3 from = Vector3.zero;
        descr.begin = () => from = transform.position;
        descr.render = f => transform.position = from + (to - from) * f;
        return Add(descr);
    }

    static LTDescr Add(LTDescr descr)
    {
        running.Add(descr);
        // Subscribing again is harmless; this way only a used engine listens.
        StandIn.Player.OnUpdate -= Update;
        StandIn.Player.OnUpdate += Update;
        StandIn.Player.OnReset -= running.Clear;
        StandIn.Player.OnReset += running.Clear;
        return descr;
    }

    static void Update()
    {
        foreach (var descr in running.ToArray())
        {
            bool done;
            try
            {
                done = descr.Step(Time.deltaTime);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                done = true;
            }
            if (done) running.Remove(descr);
        }
    }
}

// One running LeanTween call.
public class LTDescr
{
    readonly GameObject target;
    readonly bool hasTarget;
    readonly float time;
    float elapsed;
    bool begun;
    Action onComplete;
    internal Action begin;
    internal Action<float> render;

    internal LTDescr(GameObject target, float time)
    {
        this.target = target;
        hasTarget = target is not null;
        this.time = time;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    // Advances by dt; true once finished (or its object was destroyed).
    internal bool Step(float dt)
    {
        if (hasTarget && target == null) return true;
        if (!begun)
        {
            begun = true;
            begin?.Invoke();
        }
        elapsed += dt;
        float fraction = time <= 0f ? 1f : Math.Min(elapsed / time, 1f);
        render?.Invoke(fraction);
        if (fraction < 1f) return false;
        onComplete?.Invoke();
        return true;
    }
}
