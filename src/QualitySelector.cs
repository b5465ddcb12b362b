/*
 * On startup, raises the quality level one step on screens whose longer side exceeds 1280 pixels,
 * and requests 60 frames per second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class QualitySelector: MonoBehaviour
{
    private void Awake()
    {
		float maxSize = Mathf.Max(Screen.height, Screen.width );
		int qualityNum = QualitySettings.GetQualityLevel();

		if( maxSize > 1280 )
		{
	        QualitySettings.SetQualityLevel(qualityNum + 1);
	    }

        Application.targetFrameRate = 60;
    }
}
