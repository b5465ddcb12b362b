/*
 * Loads a texture from Resources into its RawImage on enable and unloads it on disable, so the
 * texture is held only while shown.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
public class ManagedRawImage : MonoBehaviour {
	[SerializeField]
	protected bool checkForOtherUses;
	[SerializeField]
	private RawImage image;
	[SerializeField]
	public string imageLocation;

	void OnEnable() {
		if(image == null || imageLocation == null) {
			return;
		}
		
		image.texture = Resources.Load<Texture2D>(imageLocation);
	}
	
	void OnDisable() {
		if(image == null || image.texture == null) {
			return;
		}
		
		// When set, the unload is skipped if any other RawImage returned by the scene search still shows
		// the same texture.
		if(checkForOtherUses) {
			RawImage []allImages = FindObjectsOfType<RawImage>();
			foreach(RawImage curImage in allImages) {
				if(curImage == image)
					continue;
				
				if(curImage.texture == image.texture) {
					return;
				}
			}
		}
		
		Resources.UnloadAsset(image.texture);
	}
}
