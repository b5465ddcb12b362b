/*
 * A sticker placed on the comic page. It plays a sound when created, switches between a normal and
 * an invalid look, and removes itself with a punch-then-shrink animation that only deactivates the
 * object. On destroy it unloads its texture unless another RawImage still shows it, since
 * StickerImageManager hands the same texture object to list items and page stickers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Callarix.ComicCreator
{
	public class CallaRixticker : MonoBehaviour
	{
		[SerializeField] protected RawImage image;
		[SerializeField] protected Image invalidImage;
		[SerializeField] protected Color invalidColor;
		
		[SerializeField] protected AudioClip onCreateSound;

		protected bool dead;
		protected bool valid = true;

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
			set
			{
				GetComponent<RectTransform>().sizeDelta = value;
			}

			get
			{
				return GetComponent<RectTransform>().sizeDelta;
			}
		}

		public void Awake()
		{
			Debug.Log("Play " + onCreateSound.name);
			AudioController.Instance.PlayOneShotClip(onCreateSound, false);
		}

		/// <summary>
		/// Brings a sticker back after DestroyAnim: stopping tweens and coroutines keeps a pending
		/// DestroyRoutine from deactivating it again.
		/// </summary>
		public void SetAlive()
		{
			dead = false;
			SetValid(true);
			iTween.Stop(gameObject);
			StopAllCoroutines();
		}

		public virtual void SetImage(Texture2D tex)
		{
			image.texture = tex;
		}

		public virtual void SetValid(bool valid)
		{
			if (this.valid == valid) return;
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
			if (dead) return;
			dead = true;
			StartCoroutine(DestroyRoutine());
		}

		protected IEnumerator DestroyRoutine()
		{
			iTween.PunchScale(gameObject, Vector3.one * 0.1f, 0.3f);
			yield return new WaitForSeconds(0.1f);
			iTween.ScaleTo(gameObject, Vector3.zero, 0.5f);
			// Waits just past the 0.5 s shrink so the object is hidden only once it has reached
			// zero scale.
			yield return new WaitForSeconds(0.51f);
			gameObject.SetActive(false);
		}

		private void OnDestroy()
		{
			if (image != null)
			{
				var ris = FindObjectsOfType<RawImage>();
				foreach (var ri in ris)
				{
					if (ri != image && ri.texture == image.texture)
					{
						return;
					}
				}
				Resources.UnloadAsset(image.texture);
			}
		}
		
		public void MoveToLocalPosition(Vector3 localPosition)
		{
			var parentRt = transform.parent.GetComponent<RectTransform>();
			
			// Positions outside the parent's rect are ignored, so the sticker stays at its last
			// inside point; a move that succeeds also clears an invalid mark.
			if (parentRt.rect.Contains(localPosition))
			{
				transform.localPosition = localPosition;
				SetValid(true);
			}
		}
	}
}
