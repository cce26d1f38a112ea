// Stand-in for the Android device's permission manager: keeps the permissions granted so far; a
// request grants each permission asked for and calls back for it.
using System;
using System.Collections.Generic;

public class AndroidPermissionCallback
{
    internal readonly Action<string> granted;

    /// <summary>The device grants every request, so denied is never called.</summary>
    public AndroidPermissionCallback(Action<string> granted, Action<string> denied)
    {
        this.granted = granted;
    }
}

public static class AndroidPermissionsManager
{
    public static readonly HashSet<string> granted = new HashSet<string>();

    public static bool IsPermissionGranted(string permissionName)
    {
        return granted.Contains(permissionName);
    }

    public static void RequestPermission(string[] permissionNames, AndroidPermissionCallback callback)
    {
        Console.WriteLine("device: permission request " + string.Join(", ", permissionNames));
        foreach (var permission in permissionNames)
        {
            granted.Add(permission);
            callback.granted(permission);
        }
    }
}
