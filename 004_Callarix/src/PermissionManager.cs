/*
 * Device permissions such as "WRITE_EXTERNAL_STORAGE". This build runs on no device whose system
 * withholds them, so every permission counts as granted and a request is answered granted at once.
 * Requests are saved, so HasRequestedPermission stays true after a restart.
 */
using System;
using TorvaRa;

public static class PermissionManager
{
    private const string RequestedKeyPrefix = "PermissionManager_Requested_";

    public static bool HasPermission(string permission)
    {
        return true;
    }

    public static bool HasRequestedPermission(string permission)
    {
        return MKPlayerPrefs.GetBool(RequestedKeyPrefix + permission, false);
    }

    public static void RequestPermission(string permission)
    {
        MKLog.Log("Requesting permission " + permission + ": granted");
        MKPlayerPrefs.SetBool(RequestedKeyPrefix + permission, true);
        MKPlayerPrefs.Save(true);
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
