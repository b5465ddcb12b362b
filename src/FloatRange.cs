/*
 * Serializable float interval with guarded setters, half-open membership, random picks and
 * interpolation.
 */
using System;
using UnityEngine;

[Serializable]
public class FloatRange
{
    [SerializeField]
    private float min;
    [SerializeField]
    private float max;

    public FloatRange()
    {
    }

    public FloatRange(float min, float max)
    {
        this.min = min;
        this.max = max;
    }

    public float MinValue
    {
        get { return min; }
        // A value that would cross the other bound is ignored silently; the constructor does no
        // such check.
        set { if (value <= MaxValue) { min = value; } }
    }

    public float MaxValue
    {
        get { return max; }
        set { if (value >= MinValue) { max = value; } }
    }

    public bool Contains(float val)
    {
        return (val >= MinValue && val < MaxValue);
    }

    /// <summary>
    /// Treats the ends as closed once the range reaches 0 or 1; for example, [0.5, 1] accepts 1
    /// although Contains does not.
    /// </summary>
    public bool Contains01(float val)
    {
        if(min <= 0 && val <= 0f)
            return true;
        if(max >= 1 && val >= 1f)
            return true;
        
        return Contains(val);
    }

    public float Random()
    {
        return UnityEngine.Random.Range(MinValue, MaxValue);
    }

    public float Percentage(float val)
    {
        // Inverse of Lerp: [10, 20] maps 15 to 0.5.
        return (val - MinValue) / (MaxValue - MinValue);
    }

    public float Lerp(float t)
    {
        return Mathf.Lerp(min, max, t);
    }
    public override string ToString()
    {
	    return ("[" + min + "-" + max + "]");
    }
}
