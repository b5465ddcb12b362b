/*
 * Fires a UnityEvent delayTime seconds after Invoke, allowing only one pending call at a time.
 */
using UnityEngine;
using UnityEngine.Events;

public class DelayedEventTrigger : MonoBehaviour
{
    public UnityEvent OnDelayedEvent = new UnityEvent();
    public float delayTime = 0.5f;

    Coroutine currentEvent;

    void OnDisable()
    {
        currentEvent = null;
    }

    public void Invoke()
    {
        // Calls made while a delay is running are dropped, not queued.
        if (OnDelayedEvent != null && currentEvent == null) currentEvent = StartCoroutine(InvokeDelayedEvent());
    }

    System.Collections.IEnumerator InvokeDelayedEvent()
    {
        yield return new WaitForSeconds(delayTime);
        // Cleared before invoking so that a listener can start a new delay.
        currentEvent = null;
        OnDelayedEvent.Invoke();
    }
}
