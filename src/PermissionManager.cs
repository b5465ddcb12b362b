/*
 * Device permissions such as "WRITE_EXTERNAL_STORAGE", asked of Android at run time. Requests are
 * saved, so HasRequestedPermission stays true after a restart.
 */
using System;
using TorvaRa;
using UnityEngine.Android;

public static class PermissionManager
{
    private const string RequestedKeyPrefix = "PermissionManager_Requested_";

    public static bool HasPermission(string permission)
    {
        return Permission.HasUserAuthorizedPermission("android.permission." + permission);
    }

    public static bool HasRequestedPermission(string permission)
    {
        return MKPlayerPrefs.GetBool(RequestedKeyPrefix + permission, false);
    }

    public static void RequestPermission(string permission)
    {
        MKLog.Log("Requesting permission " + permission);
        MKPlayerPrefs.SetBool(RequestedKeyPrefix + permission, true);
        MKPlayerPrefs.Save(true);
        Permission.RequestUserPermission("android.permission." + permission);
    }

    /// <summary>
    /// Requests the permission, then calls onGranted if it is held or onDenied if not.
    /// </summary>
    public static void TryRequestPermission(string permission, Action onGranted, Action onDenied)
    {
        RequestPermission(permission);

        if (HasPermission(permission))
        {
            if (onGranted != null)
                onGranted();
        }
        else if (onDenied != null)
        {
            onDenied();
        }
    }
}
