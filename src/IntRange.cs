/*
 * Integer twin of FloatRange, with the same guarded setters and half-open membership that takes a
 * float.
 */
using System;
using UnityEngine;

[Serializable]
public class IntRange
{
    [SerializeField]
    private int min;
    [SerializeField]
    private int max;

    public IntRange()
    {
    }

    public IntRange(int min, int max)
    {
        this.min = min;
        this.max = max;
    }

    public int MinValue
    {
        get { return min; }
        set { if (value <= MaxValue) { min = value; } }
    }

    public int MaxValue
    {
        get { return max; }
        set { if (value >= MinValue) { max = value; } }
    }

    public bool Contains(float val)
    {
        return (val >= MinValue && val < MaxValue);
    }
	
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
        // Uses Unity's int overload, which excludes max: [1, 4] yields 1, 2 or 3, and equal bounds
        // yield min, returned as a float.
        return UnityEngine.Random.Range(MinValue, MaxValue);
    }

    public float Percentage(float val)
    {
        // val is a float, so the division is floating point: [0, 10] maps 5 to 0.5.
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
