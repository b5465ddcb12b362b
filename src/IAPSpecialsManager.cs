/*
 * On Start, fetches the in-app purchase specials for the current language from the server and
 * hands them to the specials sub panel. The coroutine polls the task once per frame until it
 * finishes, so the game keeps running while it waits.
 */
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IAPSpecialsManager : MonoBehaviour {

	void Start ()
    {
        StartCoroutine(GetIAPSpecialsRoutine());
	}

    IEnumerator GetIAPSpecialsRoutine()
    {
        Debug.Log("Getting IAP Specials routine");
        var task = ParseUtil.GetRoutine<string>(LocalizationManager.CurrentLanguage, Callarix.Constants.Parse.CloudCode.CheckSpecials);


        while (!task.IsCompleted)
        {
            yield return null;
        }

        if (!task.IsFaulted && !task.IsCanceled)
        {
            Debug.Log("Got specials");

            string result = task.Result;
            // The reply is a single string with one special per line; each line becomes an entry,
            // passed in order to SetupSpecials, where the nth special reads the nth line.
            string[] specials = result.Split('\n');

            Debug.Log(task.Result);

            List<string> values = new List<string>();
            foreach(string s in specials)
            {
                values.Add(s);
            }
            Singleton<PanelManager>.Instance.GetPanel<IAPPanel>().GetPanel<IAPSpecialsSubPanel>().SetupSpecials(values.ToArray());
        }
        else
        {
            Debug.Log("Failed to get specials");
            Debug.Log(task.Exception);
        }
    }
}
