/*
 * Rotates the power bar to the aim angle and fills it by shifting the bar's pivot x. Power
 * subtracts 0.5, so 0–1 maps to a pivot of -0.5 to 0.5; for example, 0.8 gives 0.3.
 */
using UnityEngine;

namespace Callarix.MiniGolf {
	public class PowerBar : MonoBehaviour {
		[SerializeField]
		private RectTransform powerBarTransform;

		[SerializeField]
		private float minPivot = -0.5f;
		[SerializeField]
		private float maxPivot = 0.5f;

		// Start is called before the first frame update
		private void Start() {
			powerBarTransform.pivot = new Vector2(minPivot, maxPivot);
		}

		public void Angle(float angle) {
			transform.localRotation = Quaternion.Euler(0, 0, angle);
		}

		public void Power(float power = 0) {
			power -= 0.5f;
			powerBarTransform.pivot = new Vector2(power, maxPivot);
		}
	}
}
