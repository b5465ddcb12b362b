/*
 * Asks the server whether a named event store is unlocked, then mirrors the answer into the store
 * settings and a saved preference. CheckStore starts a coroutine that polls the task once per
 * frame until it completes, so the frame is never blocked.
 */
using TorvaRa;
using Callarix;
using System.Collections;
using System.Threading.Tasks;
using UnityEngine;

public class EventUnlockChecker : Singleton<EventUnlockChecker> {

    public void CheckStore(string storeName, StoreSettings store)
    {
        StartCoroutine(CheckEventUnlocked(storeName, store));
    }
    
    IEnumerator CheckEventUnlocked(string storeName, StoreSettings store)
    {
        Task<POEventStoreUnlock> task = POEventStoreUnlock.GetStoreCheckerRoutine(storeName);
        
        while(!task.IsCompleted)
        {
            yield return null;
        }

        // The previous value is read before it is overwritten, so that a store which had been
        // unlocked last time can show the event-over dialog.
        bool wasUnlocked = MKPlayerPrefs.GetBool("EventUnlocked_" + storeName, false);

        // A failed or cancelled call counts as locked; a call that completes normally counts as
        // unlocked, whatever result it returned.
        if(task.IsFaulted || task.IsCanceled)
        {
            if (wasUnlocked)
            {
                Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog("Event over", "event is over...", null, null, Panel.PanelShowType.Modal, TMPro.TextAlignmentOptions.Center, true, false, false);
            }

            MKPlayerPrefs.SetBool("EventUnlocked_" + storeName, false);
            store.eventUnlocked = false;

            Debug.Log(storeName + " is not unlocked.");
            Debug.Log(task.Exception);
        }
        else
        {
            store.eventUnlocked = true;
            MKPlayerPrefs.SetBool("EventUnlocked_" + storeName, true);

            Debug.Log(storeName + " is unlocked.");
        }
    }
}
