/*
 * Awake spawns frequency copies of every item prefab, evenly spaced by parameter along the spline,
 * parents them to this object and can turn each one to face along the curve.
 */
using UnityEngine;

public class SplineDecorator : MonoBehaviour {

	public BezierCurve spline;

	public int frequency;

    public bool lookForward;

	public Transform[] items;

	private void Awake()
	{
		if(frequency <= 0 || items == null || items.Length == 0)
			return ;
        float step = frequency * items.Length;
        // A looping spline spreads N instances with step 1/N so the last does not sit on the
        // first. An open spline uses 1/(N-1) so the ends land on t=0 and t=1. For example, 2
        // repeats of 3 items gives step 0.2. A single instance takes step 1, which avoids dividing
        // by zero.
        if (spline.Loop || step == 1f)
        {
            step = 1f / step;
        }
        else
        {
            step = 1f / (step - 1);
        }
        int count = 0;
        for (int k = 0; k < frequency; k++)
        {
            for (int i = 0; i < items.Length; i++, count++)
            {
                Transform item = Instantiate(items[i]);
                Vector3 vec = spline.GetPoint(count * step);
                item.localPosition = vec;
                if (lookForward)
                {
                    item.transform.LookAt(vec + spline.GetDirection(count * step));
                }
                item.parent = transform;
            }
        }
	}
}
