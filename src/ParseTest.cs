/*
 * Calls Parse cloud functions that generate unlock codes and logs each result. Each public method
 * starts a coroutine that polls the returned task once per frame.
 */
using System.Collections;
using System.Collections.Generic;
using Parse;
using UnityEngine;


public class ParseTest : MonoBehaviour {

    public void GenerateVIPCode()
    {
        // Sends no parameters; the special variant sends its prefix under codePrefix.
        StartCoroutine(GenerateVIPCode(new Dictionary<string, object>()));
    }

    public void GenerateSpecialVIPCode(string prefix)
    {
        IDictionary<string, object> dict = new Dictionary<string, object>();

        dict["codePrefix"] = prefix;

        StartCoroutine(GenerateSpecialVIPCodeRoutine(dict));
    }



	IEnumerator GenerateVIPCode(IDictionary<string, object> dict)
	{
		Debug.Log ("Start");
		var task = ParseCloud.CallFunctionAsync<string> ("generateUnlockCode", dict);
		
		float time = 0;
		// Yielding between checks keeps the main thread free; the coroutine ends early if this
		// object is destroyed or deactivated.
		while (!task.IsCompleted) {
			Debug.Log ("waiting " + (time += Time.deltaTime));
			yield return 0;
		}
		
		Debug.Log ("Generated: " + task.Result);
		Debug.Log ("done verifying valid code");
	}

	IEnumerator GenerateSpecialVIPCodeRoutine(IDictionary<string, object> dict)
	{
		Debug.Log ("Start");
		var task = ParseCloud.CallFunctionAsync<string> ("generateSpecialUnlockCode", dict);
		
		float time = 0;
		while (!task.IsCompleted) {
			yield return 0;
		}
		
		Debug.Log ("Generated: " + task.Result);
		Debug.Log ("done verifying valid code");
	}
}
