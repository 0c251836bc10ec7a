using UnityEngine;

/// <summary>
/// Model side of a controller; these references are filled by ControlBase after creation.
/// </summary>
public class ModelBase : MonoBehaviour {
	public ViewBase Viewer; 
	public EventCenter Msger;
	public ControlBase Controler;
	
	public MainCore _root;
	
	public ModelBase ()
	{
	}

	/// <summary>
	/// Sends a request with its code and data to the area server, showing the loading mark.
	/// </summary>
	protected void sendCode(string code, SimpleJSON.JSONNode data)
	{
		SimpleJSON.JSONNode jn = new SimpleJSON.JSONClass();
		jn["code"] = code;
		jn["data"] = data;
		_root.NetProxyInc.send_to_socket_php(jn, true);
	}
}
