using UnityEngine;

public class AndroidPermissionsUsage
{
    private const string WRITE_STORAGE_PERMISSION = "android.permission.WRITE_EXTERNAL_STORAGE";
    private const string READ_STORAGE_PERMISSION = "android.permission.READ_EXTERNAL_STORAGE";
    /// <summary>
    /// Created lazily by Instance on first access; the private constructor keeps this the only
    /// instance.
    /// </summary>
    private static AndroidPermissionsUsage _instance;

    /// <summary>
    /// Both storage permissions are requested together, though CheckPermissions looks only at the
    /// write one.
    /// </summary>
    private string[] permissionNames = new string[] { WRITE_STORAGE_PERMISSION, READ_STORAGE_PERMISSION };

    public static AndroidPermissionsUsage Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AndroidPermissionsUsage();
            }
            return _instance;
        }
    }

    private AndroidPermissionsUsage()
    {
    }

    /// <summary>
    /// Requests permissions only when CheckPermissions reports the write permission missing, so
    /// calling this again after a grant does nothing.
    /// </summary>
    public void InitiatePermissionsUsage()
    {
        if (!CheckPermissions())
        {
            AskForGrantPermissions();
        }
    }

    private bool CheckPermissions()
    {
        // Non-Android platforms count as granted, so no request is ever made there.
        if (Application.platform != RuntimePlatform.Android)
        {
            return true;
        }

        return AndroidPermissionsManager.IsPermissionGranted(WRITE_STORAGE_PERMISSION);
    }

    private void AskForGrantPermissions()
    {
        // Both callbacks only log, so the caller learns nothing of the outcome from this method.
        AndroidPermissionsManager.RequestPermission(permissionNames, new AndroidPermissionCallback(grantedPermission =>
        {
            Debug.Log("permissions granted");
        }, deniedPermission =>
        {
            Debug.Log("permissions denied");
        }));
    }
}
