// Stand-in for the phone's local notification scheduler that NotificationManager hands its notices to: asked for
// permission, the player allows; each pending notice is kept by id (a new one replacing the old) and logged;
// none is shown.
using System;
using System.Collections.Generic;

public static class LocalNotifications
{
    private static readonly Dictionary<string, DateTime> pending = new Dictionary<string, DateTime>();

    public static void RequestPermission() => StandIn.ServiceLog.Log("[Notifications] registering for local notifications");

    public static void Schedule(string id, DateTime due)
    {
        pending[id] = due;
        StandIn.ServiceLog.Log("[Notifications] " + id + " scheduled for " + due.ToString("yyyy-MM-dd HH:mm"));
    }

    public static void Cancel(string id)
    {
        if (pending.Remove(id))
            StandIn.ServiceLog.Log("[Notifications] " + id + " cancelled");
    }
}
