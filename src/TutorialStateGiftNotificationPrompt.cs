/*
 * Tutorial step that, unless iosOnlyState is set, asks the notification manager to check
 * registration for notifications after the base run.
 */
using UnityEngine;

public class TutorialStateGiftNotificationPrompt : TutorialState
{
    /// <summary>
    /// Runs the State
    /// </summary>
    public override void RunState()
    {
        base.RunState();

        if (iosOnlyState)
        {
            return;
        }

        Singleton<NotificationManager>.Instance.CheckRegisterForNotifications();
    }
}
