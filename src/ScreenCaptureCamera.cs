/*
 * Points an orthographic camera at a UI rectangle and renders it into the camera's target texture.
 * CaptureContent then copies that texture into a new Texture2D. Update re-aims the camera once
 * each time the content root becomes active. Each render briefly moves the content under the
 * canvas found among this object's children, then restores its original parent and sibling index.
 */
using UnityEngine;

public class ScreenCaptureCamera : MonoBehaviour
{

	private Camera _camera;
	private Canvas _canvas;
	public RectTransform _contentRoot;
	/// <summary>
	/// Cleared while the content is inactive, so the camera re-aims the next time the content
	/// appears.
	/// </summary>
	private bool resized;

	protected void Update()
	{
		if (!_contentRoot.gameObject.activeInHierarchy)
		{
			resized = false;
			return;
		}
		
		if (_contentRoot.gameObject.activeInHierarchy && !resized)
		{
			UpdateBounds();
			resized = true;
		}
	}

	protected void UpdateBounds()
	{
		_camera = GetComponent<Camera>();
		_canvas = GetComponentInChildren<Canvas>(true);
		CaptureUiElement(_contentRoot);
	}

	public Texture2D CaptureContent()
	{

		_camera = GetComponent<Camera>();
		_canvas = GetComponentInChildren<Canvas>(true);
		CaptureUiElement(_contentRoot);
		RenderTexture previousRenderTarget = RenderTexture.active;
		RenderTexture.active = _camera.targetTexture;
		// The copy is RGB24 with no alpha and the same size as the target texture. ReadPixels
		// reads from RenderTexture.active, which is why the active target is swapped in and the
		// previous one restored afterwards.
		Texture2D screencap = new Texture2D(_camera.targetTexture.width, _camera.targetTexture.height, TextureFormat.RGB24, false);
		screencap.ReadPixels(new Rect(0, 0, _camera.targetTexture.width, _camera.targetTexture.height), 0, 0);
		screencap.Apply();
		RenderTexture.active = previousRenderTarget;
		return screencap;
	}

	private void CaptureUiElement(RectTransform uiElement)
	{
		Vector3[] corners = new Vector3[4];
		uiElement.GetWorldCorners(corners);

		// Average the 4 corners to get the center of the ui element.
		Vector3 uiElementPos = Vector3.zero;
		foreach (Vector3 corner in corners)
		{
			uiElementPos += corner;
		}
		uiElementPos /= corners.Length;

		// Keeps the camera's own depth, so only x and y move onto the rectangle's center.
		uiElementPos.z = _camera.transform.position.z;

		// GetWorldCorners returns bottom-left, top-left, top-right, bottom-right, so this is minus
		// the height. For a height of 800 the value is -800, which becomes an orthographic size of
		// 400, half the visible height.
		float orthographicSize = corners[0].y - corners[1].y;

		if (Mathf.Approximately(orthographicSize, 0))
		{
			orthographicSize = corners[0].y - corners[1].y;
		}
		orthographicSize = Mathf.Abs(orthographicSize / 2);

		// Move the camera to the center of the ui element with the adjusted offset.
		_camera.transform.position = uiElementPos;

		// Craete the proper orthographic size for the camera.
		_camera.orthographicSize = orthographicSize;

		// Remove ui element from its parent canvas.
		RectTransform contentRect = this._contentRoot.GetComponent<RectTransform>();
		Transform parentWas = contentRect.parent;
		int wasIndex = contentRect.GetSiblingIndex();
		// SetParent keeps the world position by default, so the content renders where it already
		// is, now under the capture canvas.
		contentRect.SetParent(_canvas.transform);

		_camera.Render();

		// Put ui element back into its normal place.
		contentRect.SetParent(parentWas);
		// SetParent appends the content as the last child, so its earlier sibling index is
		// restored to keep its draw order.
		contentRect.SetSiblingIndex(wasIndex);
	}
}
