/*
 * Panel whose showing also unlocks the master controller's UI.
 */
using UnityEngine.UI;
using UnityEngine;

public class BlackBackgroundPanel : Panel
{
    protected override void OnShow()
    {
        //just in case!
        Singleton<MasterController>.Instance.UnlockUI();
    }
}
