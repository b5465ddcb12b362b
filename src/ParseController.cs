/*
 * Checks an unlock code in up to two network steps and then shows the result. ValidateCode runs as
 * a Unity coroutine. It first looks for an unused VIPCode row with a matching code, yielding a
 * frame at a time until the task continuation sets its flags. It then asks the cloud function
 * validateUnlockCode to confirm the code. ValidateCodeCallBack closes the transition panel and
 * shows either an error dialog or an unlock, chosen from the valid, error and internet flags and
 * the code's first two letters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Parse;
using System;
using System.Threading.Tasks;
using Callarix.Constants;

public class ParseController
{
    /// <summary>
    /// Error starts as true, so any path that never gets a clear answer from the server ends in the
    /// generic error dialog. With no connection the query is skipped and the no-internet dialog is
    /// shown instead.
    /// </summary>
    public IEnumerator ValidateCode(string code)
    {
        bool valid = false;
        bool error = true;
        bool waiting = true;
        bool internet = General.InternetStatus();
        bool skipParseCheck = false;

        if(internet && !skipParseCheck)
        {
            var query = ParseObject.GetQuery("VIPCode");
            // Only the one built-in code is matched without regard to case, and it is lowered
            // before the query so the lookup uses its lowercase form.
            if (code.Equals("Cr4ckl3sVIP", StringComparison.OrdinalIgnoreCase))
            {
                code = code.ToLower(); //If it is just ignore casing
            }

            // The continuation may run off the main thread, so it only writes local flags. The
            // loop below polls waiting and reads the flags once it turns false.
            query.WhereEqualTo("code", code).WhereEqualTo("used", false).FirstAsync().ContinueWith(t =>
            {
                if (t.IsFaulted || t.IsCanceled)
                {
                    UnityEngine.Debug.Log("Faulted or cancelled " + t.Exception.ToString());
                    valid = false;

                    if (t.Exception != null)
                    {
                        foreach (var e in t.Exception.InnerExceptions)
                        {
                            ParseException parse = (ParseException)e;
                            UnityEngine.Debug.Log("INNER: " + parse.ToString());
                            // ObjectNotFound means no unused row matched, which is a bad code
                            // rather than a failure. Clearing error makes the user see the
                            // bad-code dialog instead of the generic error.
                            if (parse.Code == ParseException.ErrorCode.ObjectNotFound)
                            {
                                error = false;
                                break;
                            }

                        }

                    }
                    // The answer is read only once it is complete.
                    waiting = false;
                    return;
                }

                var t1 = t.Result;
                valid = (t1 != null);
                error = false;
                waiting = false;
            });

            // Yields one frame per pass until the continuation clears waiting, so the game keeps
            // running while the query is in flight.
            while (waiting)
            {
                yield return 0;
            }
        }

        // The built-in code is accepted on the row check alone. Every other code found in the
        // table must also pass the cloud function, whose bool result becomes the final answer.
        if (valid && !code.Equals("Cr4ckl3sVIP", StringComparison.OrdinalIgnoreCase)){
            IDictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("code", code);

            Task<bool> task = ParseCloud.CallFunctionAsync<bool>("validateUnlockCode", dict);
            while (!task.IsCompleted)
            {
                yield return 0;
            }

            // A failed or cancelled cloud call turns a code that was found into the generic error.
            if (task.IsFaulted || task.IsCanceled)
            {
                valid = false;
                error = true;
            }
            else
            {
                valid = task.Result;
            }
        }

        // Only the first two characters reach the callback. A one-character code passes itself and
        // an empty code passes an empty prefix, and neither matches a known prefix.
        ValidateCodeCallBack(valid, error, code.Substring(0, Math.Min(2, code.Length)), internet);
    }

    private void ValidateCodeCallBack(bool valid, bool error, string codePrefix = "", bool internet = true)
    {
        Singleton<PanelManager>.Instance.GetPanel<SceneTransitionPanel>().Close();
        if (!internet)
        {
            Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(string.Empty, I2.Loc.ScriptLocalization.Get("Parse/VIP/Error/NoInternet"), null, null, Panel.PanelShowType.Modal);
            return;
        }
        if (!error)
        {
            if (valid)
            {
                // The prefixes UR, LE, U2 and UT are matched case-sensitively and each picks a
                // store unlock tier. For example, a valid "LE1234" unlocks the limited-edition
                // tier, while any other valid code is credited as a VIP-code unlock.
                if (codePrefix.Equals("UR"))
                {
                    Singleton<PanelManager>.Instance.GetPanel<BlindBoxOpenPanel>().UnlockCallarix(BlindBoxOpenPanel.ShopkinUnlockSources.Store, null, BlindBoxOpenPanel.StoreUnlockType.IAPUltraRare);
                }
                else if (codePrefix.Equals("LE"))
                {
                    Singleton<PanelManager>.Instance.GetPanel<BlindBoxOpenPanel>().UnlockCallarix(BlindBoxOpenPanel.ShopkinUnlockSources.Store, null, BlindBoxOpenPanel.StoreUnlockType.IAPLimitedEdition);
                }
                else if (codePrefix.Equals("U2"))
                {
                    Singleton<PanelManager>.Instance.GetPanel<BlindBoxOpenPanel>().UnlockCallarix(BlindBoxOpenPanel.ShopkinUnlockSources.Store, null, BlindBoxOpenPanel.StoreUnlockType.IAPEverything);
                }
                else if (codePrefix.Equals("UT"))
                {
                    Singleton<PanelManager>.Instance.GetPanel<BlindBoxOpenPanel>().UnlockCallarix(BlindBoxOpenPanel.ShopkinUnlockSources.Store, null, BlindBoxOpenPanel.StoreUnlockType.IAPTrio);
                }
                else
                {
                    Singleton<PanelManager>.Instance.GetPanel<BlindBoxOpenPanel>().UnlockCallarix(BlindBoxOpenPanel.ShopkinUnlockSources.VIPCode, null, BlindBoxOpenPanel.StoreUnlockType.None);
                }
            }
            else
            {
                Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(string.Empty, I2.Loc.ScriptLocalization.Get("Parse/VIP/Error/BadCode"), null, null, Panel.PanelShowType.Modal);
            }
        }
        else
        {
            Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(string.Empty, I2.Loc.ScriptLocalization.Get("Parse/VIP/Error/CodeError"), null, null, Panel.PanelShowType.Modal);
        }
    }

}
