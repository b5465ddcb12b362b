/*
 * Loads a photo picked through an Android Java gallery helper into a texture. Setup creates the
 * Java class once and calls its static start with this GameObject's name. The instance property
 * reads the static instance field on every use, so Setup must run first. ImageSelected turns a
 * file path into loadedImage, raises onImageLoaded and stores the path for CheckForPreviousImage.
 */
using UnityEngine;
using System.IO;
using TorvaRa;
using UnityEngine.UI;
using System.Runtime.InteropServices;

public class CameraRollPicker : MonoBehaviour
{
	public UnityEngine.Events.UnityEvent onImageLoaded = new UnityEngine.Events.UnityEvent();
	public RawImage thumbnailImage;

	internal Texture2D loadedImage;
	private AndroidJavaClass _class;
	private AndroidJavaObject instance { get { return _class.GetStatic<AndroidJavaObject>("instance"); } }

	void Setup()
	{
		if (_class != null) return;
		_class = new AndroidJavaClass("com.android.camera.CropImageLauncher");
		_class.CallStatic("start", gameObject.name);
	}

	public void OpenAndroidGallery()
	{
		instance.Call("SelectAndCropImage");
	}

	public void ShowCameraRollPicker()
	{
		Setup();
		OpenAndroidGallery();
	}

	[DllImport("__Internal", EntryPoint="OpenCameraRoll")]
	private static extern void OpenCameraRoll(string game_object_name, string function_name);

	void ImageSelected(string path)
	{
		// A missing file is ignored, leaving loadedImage and the stored path unchanged.
		if (File.Exists(path))
		{
			byte[] bytes = File.ReadAllBytes(path);
			// LoadImage replaces the 2×2 size with the image's own size; passing true makes the
			// pixels non-readable afterwards.
			loadedImage = new Texture2D(2, 2, TextureFormat.ARGB32, false);
			loadedImage.LoadImage(bytes, true);

			onImageLoaded.Invoke();
			MKPlayerPrefs.SetString("LAST_CAMERA_ROLL_PATH", path);
		}
	}

	public void CheckForPreviousImage()
	{ 
		if (MKPlayerPrefs.HasKey("LAST_CAMERA_ROLL_PATH"))
		{
			ImageSelected(MKPlayerPrefs.GetString("LAST_CAMERA_ROLL_PATH", string.Empty));
		}
	}
}
