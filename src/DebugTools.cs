/*
 * Debug buttons that call into the active GameController to add coins, end the time or end the
 * game, all gated by one static flag. The flag's setter shows or hides the most recently enabled
 * debug object, and each object hides itself on enable while debugging is off.
 */
using Callarix;
using UnityEngine;

public class DebugTools : MonoBehaviour
{
    public static bool DebugEnabled
    {
        get {
            return isDebugEnabled;
        }
        set
        {
            isDebugEnabled = value;
            if(_instance != null)
            {
                _instance.SetActive(isDebugEnabled);
            }
        }
    }
    static bool isDebugEnabled = false;

    static GameObject _instance = null;

    void OnEnable()
    {
        // Registered before the check so that a later DebugEnabled = true can reactivate this
        // object.
        _instance = this.gameObject;
        if (!DebugEnabled)
        {
            this.gameObject.SetActive(false);
        }
    }

    public void DebugCoins()
    {
        if (!DebugEnabled) return;

        // FindObjectOfType searches the loaded scenes on every call.
        FindObjectOfType<GameController>().DebugGetCoin();

        return;
    }

    public void DebugTimeUp()
    {
        if (!DebugEnabled) return;

        FindObjectOfType<GameController>().DebugTimeUp();

        return;
    }

    public void DebugGameOver()
    {
        if (!DebugEnabled) return;

        FindObjectOfType<GameController>().DebugOnGameOver();

        return;
    }
}
