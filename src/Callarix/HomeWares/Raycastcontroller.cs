/*
 * Counts raycasts registered through RegisterRaycast, publishing the last-awoken instance as
 * Instance and resetting the count to zero each frame.
 */
using UnityEngine;

namespace Callarix.HomeWares
{
	public class RaycastController : MonoBehaviour
	{
		public static RaycastController Instance;

		private int _raycastCount;

		void Awake()
		{
			Instance = this;
		}

		void Start ()
		{
			_raycastCount = 0;
		}

		void Update ()
		{
			_raycastCount = 0;
		}

		public void RegisterRaycast()
		{
			_raycastCount++;
		}
	}
}
