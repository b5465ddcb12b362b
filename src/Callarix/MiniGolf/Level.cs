/*
 * Inspector-set data for one course: difficulty, camera placement and size, ball start point and
 * shot allowance (default 2). Only difficulty and hit count can be changed from code.
 */
using UnityEngine;

namespace Callarix.MiniGolf {
	public class Level : MonoBehaviour {
		[SerializeField]
		private Difficulty difficulty;

		[SerializeField]
		private Transform cameraTransform;

		[SerializeField]
		private float cameraSize;

		[SerializeField]
		private Transform startTransform;

		[SerializeField]
		private int hitCount = 2;

		public Difficulty Difficulty { get => difficulty; set => difficulty = value; }
		public Transform CameraTransform { get => cameraTransform; }
		public float CameraSize { get => cameraSize; }
		public Transform StartTransform { get => startTransform; }
		public int HitCount { get => hitCount; set => hitCount = value; }
	}
}
