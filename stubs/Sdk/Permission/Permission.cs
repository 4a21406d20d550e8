// Stand-in for the Android runtime-permission plugin (Permission): on a desktop player every permission is granted.
using System;

public class Permission
{
	public static Permission Create(bool showRationale)
	{
		return new Permission();
	}

	public bool CheckSelfPermission(string permission)
	{
		return true;
	}

	public void RequestPermission(string permission, Action<bool> callback)
	{
		callback(true);
	}
}
