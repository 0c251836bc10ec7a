// Stand-in for the Bugly crash-reporting agent: it only logs.
using UnityEngine;

public static class BuglyAgent
{
	public static void ConfigDebugMode(bool on)
	{
		Debug.Log("Bugly: debug mode " + on);
	}

	public static void InitWithAppId(string appId)
	{
		Debug.Log("Bugly: app " + appId);
	}

	public static void EnableExceptionHandler()
	{
		Debug.Log("Bugly: exception handler");
	}

	public static void SetUserId(string userId)
	{
		Debug.Log("Bugly: user " + userId);
	}
}
