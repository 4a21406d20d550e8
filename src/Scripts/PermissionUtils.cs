/*
 * Calls back with true at once when the permission is already held, otherwise with the result of a
 * permission request.
 */
using UnityEngine;
using System;

public class PermissionUtils {

    public static void CheckPermission(string check, Action<bool> callback)
    {
        Permission permission = Permission.Create(true);
        if (permission.CheckSelfPermission(check))
        {
            callback(true);
        }
        else
        {
            permission.RequestPermission(check, (result) =>
            {
                callback(result);
            });
        }
    }
}
