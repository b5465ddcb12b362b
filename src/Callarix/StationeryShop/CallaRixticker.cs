/*
 * A sticker placed on the picture, which plays its creation sound as soon as it wakes. It has a
 * valid state, shown by a tint and an overlay when invalid, and a dead state. DestroyAnim punches,
 * then shrinks and deactivates the sticker. SetAlive cancels a removal in progress by stopping the
 * tween and the coroutine and restoring the valid look.
 */
using UnityEngine;
using System.Collections;
using TorvaRa;
using UnityEngine.UI;

namespace Callarix.StationeryShop
{
	public class CallaRixticker : MonoBehaviour
	{
		[SerializeField] protected RawImage image;
		[SerializeField] protected Image invalidImage;
		[SerializeField] protected Color invalidColor;
		[SerializeField] protected AudioClip onCreateSound;

		public bool Valid
		{
			get
			{
				return valid;
			}
		}

		public bool Dead
		{
			get
			{
				return dead;
			}
		}

		public Vector2 SizeDelta
		{
			get
			{
				return GetComponent<RectTransform>().sizeDelta;
			}
			set
			{
				GetComponent<RectTransform>().sizeDelta = value;
			}
		}

		protected bool dead;
		protected bool valid = true;


		public void Awake ()
		{
			MKAudioManager.Play (onCreateSound);
		}

		/// <summary>
		/// Stopping the iTween animations and coroutines keeps a pending DestroyRoutine
		/// from deactivating the sticker after it has been revived.
		/// </summary>
		public void SetAlive()
		{
			dead = false;
			SetValid(true);
			iTween.Stop (gameObject);
			StopAllCoroutines();
		}
		
		public virtual void SetImage(Texture2D tex)
		{
			image.texture = tex;
		}
		

		public virtual void SetValid(bool valid)
		{
			// If the state has not changed, the tint and overlay are left as they are.
			if (this.valid == valid)
			{
				return;
			}
			this.valid = valid;
			if (valid)
			{
				image.color = Color.white;
				invalidImage.gameObject.SetActive(false);
			}
			else
			{
				image.color = invalidColor;
				invalidImage.gameObject.SetActive(true);
			}
		}

		public void DestroyAnim()
		{
			// The dead flag makes repeated calls start only one removal, until SetAlive clears it.
			if (dead)
			{
				return;
			}
			dead = true;
			StartCoroutine(DestroyRoutine());
		}

		protected IEnumerator DestroyRoutine()
		{
			iTween.PunchScale(gameObject, Vector3.one * 0.1f, 0.3f);
			yield return new WaitForSeconds(0.1f);
			iTween.ScaleTo(gameObject, Vector3.zero, 0.5f);
			// Waits 0.51 s so the 0.5 s scale-down finishes before deactivation; the whole removal
			// takes about 0.61 s.
			yield return new WaitForSeconds(0.51f);
			gameObject.SetActive(false);
		}

		public void MoveToLocalPosition(Vector3 localPosition)
		{
			RectTransform container = transform.parent.GetComponent<RectTransform>();
			// Rect.Contains tests the x and y of the point in the parent's local space. A point
			// outside the parent leaves the sticker where it was, with its validity unchanged.
			if (container.rect.Contains(localPosition))
			{
				transform.localPosition = localPosition;
				SetValid(true);

			}
		}
	}
}
