/*
 * On startup, shows a one-time pair of event-over messages when the event had been on, is now
 * over, and the event shop stayed locked.
 */
using TorvaRa;
using UnityEngine;

public class EventStreetEventChecker : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        bool eventWasOn = MKPlayerPrefs.GetBool("EventWasOn", false);
        if (eventWasOn &&
            Singleton<EventController>.Instance.EventState == EventState.Over &&
            !Singleton<StoreSettingsController>.Instance.IsStoreUnlocked((Scenes) MKPlayerPrefs.GetInt("EventShop", 0)))
        {
            // Clears and saves the flag before showing the messages, so they appear only once.
            MKPlayerPrefs.SetBool("EventWasOn", false);
            MKPlayerPrefs.Save(true);
            
            string[] terms = { "EventOver/Text1", "EventOver/Text2" };
            Singleton<PanelManager>.Instance.GetPanel<SpeechBubblePanel>().ShowMultipleMessages(terms,
                ShopkinRendererController.RendererCharacter.Poppette, null);
        }
    }
}
