using UnityEngine;
using SimpleJSON;

/// <summary>
/// Model of the tower elite screen. The first commit holds only its name and the purchase that
/// M_BuyCountTips confirms, so only that request is wired.
/// </summary>
public class M_TowerElite : ModelBase {
	public V_TowerElite Viewer;
	public C_TowerElite Controler;

	public void init()
	{
	}

	public void Destroy()
	{
	}

	public void send_to_Php_33_15()
	{
		JSONNode data = new JSONClass();
		data["code"] = "33-15";
		data["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(data, true);
	}
}
