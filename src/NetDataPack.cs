/*
 * Builds the query strings for the main and area servers from the root's Config and from TGameSDK
 * device and token data. Each builder serializes a JSON object, appends a signature of that exact
 * text, and URL-escapes the two together. Area requests also get a prefix and the area server URL.
 * Config is read at every call, so each request carries the session values current at that moment.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class NetDataPack
{
	/// <summary>
	/// Root whose Config supplies the fields and the signing key; it is read on each call, not
	/// cached.
	/// </summary>
	private MainCore _root;

	public NetDataPack (MainCore _Root)
	{
		_root = _Root;
	}

	/// <summary>
	/// First main-server request: game version, SDK and partner ids, plus device data from
	/// TGameSDK.
	/// </summary>
	public virtual string main_server_step_1 ()
	{
		JSONNode _SendJsonData = new JSONClass ();
		_SendJsonData ["version"] = _root.Config ["GameVersion"];
		_SendJsonData ["sdkversion"] = _root.Config ["SdkVersion"];
		_SendJsonData ["partner_id"] = _root.Config ["PartnerId"];
		_SendJsonData ["mac"] = TGameSDK.MACAddress;
		_SendJsonData ["idfa"] = TGameSDK.IDFA;
		_SendJsonData ["device"] = TGameSDK.Device;
		_SendJsonData ["deviceversion"] = TGameSDK.DeviceVersion;
	    
		// Signs the same string that is sent. The signature follows the JSON text directly, with
		// no separator, and both are escaped together.
		string _SendStrData = _SendJsonData.ToString ();
		return WWW.EscapeURL (_SendStrData + sign_main_data (_SendStrData));
	}

	public virtual string main_server_step_2 ()
	{
		JSONNode _SendJsonData = new JSONClass ();
		// Copies every TokenNode entry as a string pair; a non-string key or value throws
		// InvalidCastException. partner_id and version are written after the loop, so they replace
		// token entries that use those keys.
		Hashtable _HT = TGameSDK.TokenNode;
		foreach (DictionaryEntry DE in _HT) {
			string DE_Key=(string)DE.Key;
			string DE_Value=(string)DE.Value;
			_SendJsonData [DE_Key] = DE_Value;	    
		}

		_SendJsonData ["partner_id"] = _root.Config ["PartnerId"];
		_SendJsonData ["version"] = _root.Config ["GameVersion"];

		string _SendStrData = _SendJsonData.ToString ();
		return WWW.EscapeURL (_SendStrData + sign_main_data (_SendStrData));
	}

	public virtual string main_server_get_area_list ()
	{
		JSONNode _SendJsonData = new JSONClass ();
		_SendJsonData ["account_id"] = _root.Config ["AccountId"];
		_SendJsonData ["sessionid"] = _root.Config ["SessionId"];
		_SendJsonData ["version"] = _root.Config ["GameVersion"];
	    
		string _SendStrData = _SendJsonData.ToString ();
		return WWW.EscapeURL (_SendStrData + sign_main_data (_SendStrData));
	}

	public virtual string main_server_register_area ()
	{
		JSONNode _SendJsonData = new JSONClass ();
		_SendJsonData ["account_id"] = _root.Config ["AccountId"];
		_SendJsonData ["area_id"] = _root.Config ["AreaId"];
		_SendJsonData ["nickname"] = _root.Config ["NickName"];
		_SendJsonData ["version"] = _root.Config ["GameVersion"];
		_SendJsonData ["gender"] = _root.Config ["Gender"];
		_SendJsonData ["sessionid"] = _root.Config ["SessionId"];
		_SendJsonData ["version"] = _root.Config ["GameVersion"];
	    
		string _SendStrData = _SendJsonData.ToString ();
		return WWW.EscapeURL (_SendStrData + sign_main_data (_SendStrData));
	}

	public virtual string main_server_login_area ()
	{
		JSONNode _SendJsonData = new JSONClass ();
		_SendJsonData ["account_id"] = _root.Config ["AccountId"];
		_SendJsonData ["sessionid"] = _root.Config ["SessionId"];
		_SendJsonData ["area_id"] = _root.Config ["AreaId"];
		_SendJsonData ["version"] = _root.Config ["GameVersion"];
		_SendJsonData ["user_id"] = _root.Config ["UserId"];
		_SendJsonData ["version"] = _root.Config ["GameVersion"];
	    
		string _SendStrData = _SendJsonData.ToString ();
		return WWW.EscapeURL (_SendStrData + sign_main_data (_SendStrData));
	}

	/// <summary>
	/// Writes user_id, sessionid and version into the caller's node itself, so the JSON passed in
	/// is changed as well as packed.
	/// </summary>
	public virtual string area_code_data (JSONNode jsonData)
	{
		jsonData ["user_id"] = _root.Config ["UserId"];
		jsonData ["sessionid"] = _root.Config ["SessionId"];
		jsonData ["version"] = _root.Config ["GameVersion"];
	    
		string _SendStrData = jsonData.ToString ();
		return area_data (_SendStrData);
	}
	
	/// <summary>
	/// The result is 01P, then AreaServerURL, then ?code=, then the escaped data plus signature;
	/// only the data part is escaped, not the URL.
	/// </summary>
	public virtual string area_data (string _Data)
	{
		return "01P" + (string)_root.Config ["AreaServerURL"] + "?code=" + WWW.EscapeURL (_Data + sign_area_data (_Data));
	}

    public string main_server_notice_list()
    {
        JSONNode _SendJsonData = new JSONClass();
        _SendJsonData["version"] = _root.Config["GameVersion"];
        _SendJsonData["area_id"] = _root.Config["AreaId"];
        _SendJsonData["sdkversion"] = _root.Config["SdkVersion"];
        _SendJsonData["partner_id"] = _root.Config["PartnerId"];

        string _SendStrData = _SendJsonData.ToString();
        return WWW.EscapeURL(_SendStrData + sign_main_data(_SendStrData));
    }

    public string main_server_feedback_list()
    {
        JSONNode _SendJsonData = new JSONClass();
        _SendJsonData["account_id"] = _root.Config["AccountId"];
        _SendJsonData["user_id"] = _root.Config["UserId"];
        // Always requests page 1.
        _SendJsonData["page"] = "1";
        _SendJsonData["area_id"] = _root.Config["AreaId"];
        _SendJsonData["sessionid"] = _root.Config["SessionId"];

        string _SendStrData = _SendJsonData.ToString();
        return WWW.EscapeURL(_SendStrData + sign_main_data(_SendStrData));
    }

    public string main_server_feedback_creat(string content, string type)
    {
        JSONNode _SendJsonData = new JSONClass();
        _SendJsonData["account_id"] = _root.Config["AccountId"];
        _SendJsonData["area_id"] = _root.Config["AreaId"];
        _SendJsonData["user_id"] = _root.Config["UserId"];
        _SendJsonData["sessionid"] = _root.Config["SessionId"];
        _SendJsonData["content"] = content;
        _SendJsonData["type"] = type;
        string _SendStrData = _SendJsonData.ToString();
        return WWW.EscapeURL(_SendStrData + sign_main_data(_SendStrData));
    }

    public string main_server_beatcode(string code)
    {
        JSONNode _SendJsonData = new JSONClass();
        _SendJsonData["code"] = code;
        string _SendStrData = _SendJsonData.ToString();
        return WWW.EscapeURL(_SendStrData + sign_main_data(_SendStrData));
    }

	public string main_server_deviceinfo ()
	{
		JSONNode _SendJsonData = new JSONClass ();
		// Same copy as in main_server_step_2, but over DeviceInfoNode; account_id, sessionid and
		// version are written afterwards and take precedence.
		Hashtable _HT = TGameSDK.DeviceInfoNode;
		foreach (DictionaryEntry DE in _HT) {
			string DE_Key=(string)DE.Key;
			string DE_Value=(string)DE.Value;
			_SendJsonData [DE_Key] = DE_Value;	    
		}
		
		_SendJsonData ["account_id"] = _root.Config ["AccountId"];
		_SendJsonData ["sessionid"] = _root.Config ["SessionId"];
		_SendJsonData ["version"] = _root.Config ["GameVersion"];

		string _SendStrData = _SendJsonData.ToString ();
		return WWW.EscapeURL (_SendStrData + sign_main_data (_SendStrData));
	}

	public string main_order_request (int num,string productId)
	{
		JSONNode _SendJsonData = new JSONClass ();
		_SendJsonData ["account_id"] = _root.Config ["AccountId"];
		// nums is sent as text, so 3 becomes "3".
		_SendJsonData ["nums"] = num.ToString();
		_SendJsonData ["sessionid"] = _root.Config ["SessionId"];
		_SendJsonData ["user_id"] = _root.Config ["UserId"];
		_SendJsonData ["area_id"] = _root.Config ["AreaId"];
		_SendJsonData ["product_id"] = productId;
	    
		string _SendStrData = _SendJsonData.ToString ();
		return WWW.EscapeURL (_SendStrData + sign_main_data (_SendStrData));
	}

	/// <summary>
	/// Wraps the data in RandomKey on both sides and upper-cases the whole string before
	/// MD5.create. With key ab and data {"page":"1"}, the hashed text is AB{"PAGE":"1"}AB, so
	/// differences only in letter case do not change the signature.
	/// </summary>
	private string sign_main_data (string _SendStrData)
	{
		return MD5.create (((string)_root.Config ["RandomKey"] + _SendStrData + (string)_root.Config ["RandomKey"]).ToUpper ());
	}

	/// <summary>
	/// Computes exactly what sign_main_data does, so area and main requests share one signing
	/// scheme.
	/// </summary>
	private string sign_area_data (string _SendStrData)
	{
		return MD5.create (((string)_root.Config ["RandomKey"] + _SendStrData + (string)_root.Config ["RandomKey"]).ToUpper ());
	}
}
