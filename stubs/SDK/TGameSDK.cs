// Stand-in for the TGame publisher SDK bridge: sign-in as a set account, device info, no payments.
using System;
using System.Collections;
using System.Linq;
using System.Net.NetworkInformation;
using UnityEngine;

public static class TGameSDK
{
	public static bool IsLogined;
	public static bool IsDeviceInfo;
	public static bool isNewRole;
	public static Hashtable TokenNode;
	public static Hashtable DeviceInfoNode = new Hashtable();
	public static string MACAddress = string.Empty;
	public static string IDFA = string.Empty;
	public static string Device = string.Empty;
	public static string DeviceVersion = string.Empty;
	// Set only by a test: the next purchase succeeds and its order lands in PaidOrder.
	public static bool TestPaid;
	public static string PaidOrder;

	public static void initTGameSDK()
	{
		IsLogined = false;
		IsDeviceInfo = false;
		isNewRole = false;
		TokenNode = null;
		Device = Environment.MachineName;
		DeviceVersion = Environment.OSVersion.VersionString;
		NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
		MACAddress = nic == null ? string.Empty : nic.GetPhysicalAddress().ToString();
	}

	// Signs in at once as GAME_SDK_ACCOUNT (default player1); the uin reaches the login state next frame.
	public static void loginTGameSDK()
	{
		string uin = Environment.GetEnvironmentVariable("GAME_SDK_ACCOUNT");
		if (string.IsNullOrEmpty(uin))
			uin = "player1";
		Engine.Post(() => {
			IsLogined = true;
			SceneConfig.instance()._root.send("set_uin", uin);
		});
	}

	public static void logoutTGameSDK()
	{
		IsLogined = false;
		TokenNode = null;
		Debug.Log("TGameSDK: logout");
	}

	public static void getDeviceInfo()
	{
		DeviceInfoNode = new Hashtable();
		DeviceInfoNode["mac"] = MACAddress;
		DeviceInfoNode["idfa"] = IDFA;
		DeviceInfoNode["device"] = Device;
		DeviceInfoNode["deviceversion"] = DeviceVersion;
	}

	public static void setUserInfo(string json)
	{
		Debug.Log("TGameSDK: user info " + json);
	}

	public static void showCenterTGameSDK()
	{
		Debug.Log("TGameSDK: user centre");
	}

	public static void buyTGameSDK(string order)
	{
		Pay("TGameSDK", order);
	}

	internal static void Pay(string sdk, string order)
	{
		if (TestPaid) {
			TestPaid = false;
			PaidOrder = order;
			Debug.Log(sdk + ": paid " + order);
		} else {
			Debug.Log(sdk + ": unpaid " + order);
		}
	}
}
