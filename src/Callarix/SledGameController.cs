/*
 * At game start, builds the sled collider's outline as a Perlin-noise slope that is 10 units
 * thick.
 */
namespace Callarix
{
	using UnityEngine;
	
	public class SledGameController : GameController
	{
		[SerializeField]
		private PolygonCollider2D polligonCollider;

	    protected override void InitGame()
	    {
	        base.InitGame();

	        Vector2[] points = new Vector2[2000];
	        float x = 0;
	        float y = 0;
	        for (int i = 0; i < 1000; i++)
	        {
	            // Both noise inputs grow each step, so x runs from 0 to 99.9 while the base line
	            // rises 0.05 per point, and noise adds roughly 0 to 0.5.
	            float yAdjustment = Mathf.PerlinNoise(x, y) / 2;
	            float y2 = y + yAdjustment;
	            points[i] = new Vector2(x, y2);
	            x += 0.1f;
	            y += 0.05f;
	        }

	        for (int i = 1000; i < 2000; i++)
	        {
	            // Here i=1000 copies points[999] and i=1999 copies points[0], so the upper edge
	            // walks back in reverse and closes the polygon.
	            points[i] = points[1999 - i] + new Vector2(0, 10);
	        }

	        polligonCollider.points = points;
	    }

	    protected override void StartGame()
	    {
	        base.StartGame();
	    }
	}

}
