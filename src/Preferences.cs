/*
 * Static helpers for stored data: Base64 wrapping of UTF-8 text, XML deserialization of values
 * saved under a key in MKPlayerPrefs, coroutine loading of per-type default files from
 * StreamingAssets, and on Android, locating an older save file. LoadFromFile is a coroutine that
 * must be started by a MonoBehaviour; it hands its text to a callback instead of returning it. The
 * Android directory is worked out once and cached in a static field.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using TorvaRa;
using UnityEngine;

public class Preferences
{
	// constructor for Preference
	public Preferences()
	{
	}

	public static string XMLBase64Encoding(string text)
	{
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
		return Convert.ToBase64String(bytes);
	}

	public static string XMLBase64Decoding(string text)
	{
		byte[] bytes = Convert.FromBase64String(text);
		return Encoding.UTF8.GetString(bytes);
	}

	public static string GetFilePath(string stringFileName)
	{
		string result = Path.Combine(Application.streamingAssetsPath, "DefaultData/" + stringFileName);
		return result;
	}
	
	private static string ExtractClassName(Type type)
	{
		return type.ToString();
	}
 
	//  Load Default Generic Object XML File
	public static IEnumerator LoadFromFile<T>(Action<string> result)
	{
		// The file name is the type's full name, so for a type Foo.Bar the request goes to
		// StreamingAssets/DefaultData/Foo.Bar.
		String className = ExtractClassName(typeof(T));
		String path = GetFilePath(className);
		String returnString = null;
 
		yield return new WaitForEndOfFrame();
 
		// A web request is used because on some platforms, such as Android, StreamingAssets sits
		// inside the package and cannot be read with file APIs.
		WWW www = new WWW(path);
 
		while (www != null && !www.isDone)
		{
			yield return www;
		}
		if (www.error != null)
		{
			Debug.Log("WWW ERROR: " + www.error + " At Path: " + path);
		} 
		else 
		{
			returnString = www.text;
		}
 
		if(www != null)
		{
			www.Dispose();
		}
 
		// The callback runs on both paths, receiving null when the request reported an error.
		result(returnString);
	}
	
	public static T Load<T>(string name)
	{
		// A missing key returns default(T), which is null for reference types, without building a
		// serializer.
		if (!MKPlayerPrefs.HasKey(name))
		{
			return default(T);
		}
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
		T result;
		using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(MKPlayerPrefs.GetString(name, string.Empty))))
		{
			try
			{
				// DTD processing is prohibited and no resolver is set, so stored XML cannot pull
				// in external entities.
				XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
				using (XmlReader xmlReader = XmlReader.Create(memoryStream, readerSettings))
				{
					result = (T)xmlSerializer.Deserialize(xmlReader);
				}
			}
			catch (Exception ex)
			{
				Debug.Log("[Preference] Load<T>() error:" + ex.Message);
				result = default(T);
			}
		}
		return result;
	}

	private static string calculatedAndroidPath = null;

	public static string PathToOldCallaRixaveLocation()
	{
		string path = string.Empty;

        string OLD_CALLARIX_SAVE_NAMES = "xs";

		// The Java bridge is queried only on the first call; later calls reuse the cached
		// directory.
		if( calculatedAndroidPath == null )
		{
	        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
	        using (AndroidJavaObject ajc = jc.GetStatic<AndroidJavaObject>("currentActivity"))
	        using (AndroidJavaClass jc2 = new AndroidJavaClass("com.torvara.androidtools.Bridge"))
	        {
	            string internalPath = jc2.CallStatic<string>("GetInternalStoragePath", ajc);
	            string externalPath = jc2.CallStatic<string>("GetExternalStoragePath", ajc);

	            // Trailing slashes are trimmed because "/Data/" is appended later; "/a/" would
	            // otherwise become "/a//Data/".
	            if( internalPath.EndsWith( "/" ) )
	            {
	            	internalPath = internalPath.Remove(internalPath.Length - 1);
	            }

	            if( externalPath.EndsWith( "/" ) )
	            {
	            	externalPath = externalPath.Remove(externalPath.Length - 1);
	            }

	            // Internal storage wins when both hold the old file; when neither does,
	            // persistentDataPath is used, so the returned path may name a file that does not
	            // exist.
	            if( File.Exists( internalPath + "/Data/" + OLD_CALLARIX_SAVE_NAMES ))
	            {
	                Debug.Log("ANDROID PATHS - Using Internal");

	                calculatedAndroidPath = internalPath;
	            }
	            else if( File.Exists( externalPath + "/Data/" + OLD_CALLARIX_SAVE_NAMES ))
	            {
	                Debug.Log("ANDROID PATHS - Using External");

	                calculatedAndroidPath = externalPath;
	            }
	            else
	            {
	                Debug.Log("ANDROID PATHS - Using Unity Default");

	                calculatedAndroidPath = Application.persistentDataPath;
	            }

	            
	            Debug.Log("ANDROID PATHS - Internal: " + internalPath );
	            Debug.Log("ANDROID PATHS - External: " + externalPath );
				Debug.Log("ANDROID PATHS - Unity Path: " + Application.persistentDataPath );            
	        }
	    }

        path = calculatedAndroidPath + "/Data/" + OLD_CALLARIX_SAVE_NAMES;

		Debug.Log("ANDROID PATHS - Final Path: " + path );


		return path;

	}

}
