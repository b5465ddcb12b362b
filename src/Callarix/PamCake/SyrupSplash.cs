using UnityEngine;

namespace Callarix.PamCake
{
	/// <summary>
	/// Spawns particles when the pancake stack has moved a bit quick.
	/// </summary>
	public class SyrupSplash : MonoBehaviour
	{
		[SerializeField] private ParticleSystem[] leftSplashes;
		[SerializeField] private ParticleSystem[] rightSplashes;
		
		[SerializeField] private float minDist;
		[SerializeField] private float maxDist;

		private float timeSinceSplash;
		private float minSplashTime = 0.5f;
		private Vector3 lastPos;

		private bool left;

		// Unity methods
		void Update()
		{
			// No splash for stacks under three pancakes.
			if (PamCakeController.Instance.PancakeStackCount < 3)
				return;

			// Move the splasher up to the top of the stack
			transform.position = PamCakeController.Instance.GetPositionForPancake(PamCakeController.Instance.PancakeStackCount - 1);

			timeSinceSplash += Time.deltaTime;

			// How far the top is from the lowest shown pancake measures how much the stack leans.
			var distToBottom = PamCakeController.Instance.GetBottomPancakePosition().x - transform.position.x;

			// Ignore small distances
			if (Mathf.Abs(distToBottom) < minDist)
				return;
			
			// Wait a bit before spawning the next effect
			if (timeSinceSplash < minSplashTime)
			{
				lastPos = transform.position;
				return;
			}

			// Spawn based on the distance to the bottom pancake
			int amount = (int)Mathf.Abs(distToBottom / maxDist * 10);

			// Check if it moved enough to spawn splash
			if (left)
			{
				if (transform.position.x > lastPos.x)
					Splash(left, amount);
			}
			else if (!left)
			{
                if (transform.position.x < lastPos.x)
					Splash(left, amount);
			}
			
			lastPos = transform.position;
		}
        
		public void Splash(bool left, int amount)
		{
			if (left)
			{
				foreach(var splash in leftSplashes)
				{
					splash.Emit(amount);
				}
			}
			else
			{
				foreach (var splash in rightSplashes)
				{
					splash.Emit(amount);
				}
			}

			// The next side is set by the side just used, so GameOverRoutine's calls also keep the
			// alternation.
			this.left = !left;

			timeSinceSplash = 0;
		}
	}
}
