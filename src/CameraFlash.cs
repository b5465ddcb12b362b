/*
 * A white flash: Awake hides the object, and PlayFlash shows it and has iTween fade the Image
 * alpha from 1 to 0 over one second, after which completeAlpha hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraFlash : MonoBehaviour
{
	private Animation _animation;
	private Image _image;

	private void Awake()
	{
		_animation = GetComponent<Animation>();
		_image = GetComponent<Image>();
		gameObject.SetActive(false);
	}

	[ContextMenu("Play Flash")]
	public void PlayFlash()
	{
		gameObject.SetActive(true);
		enabled = true;
		// iTween calls updateAlpha and completeAlpha by name.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f,
			"onupdate", "updateAlpha", "oncomplete", "completeAlpha"));
	}

	private void updateAlpha(float alpha)
	{
		_image.color = new Color(1f, 1f, 1f, alpha);
	}

	private void completeAlpha()
	{
		enabled = false;
		gameObject.SetActive(false);
	}
}
