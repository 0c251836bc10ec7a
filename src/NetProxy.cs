/*
 * Carries network traffic for the root. HTTP and file loads run as coroutines and report back
 * through EventCenter events. Socket messages are queued by socket_in and handed to
 * MainCore.socket_in from Update. A connected flag gates each outgoing socket send, and a
 * disconnect reaches the root only while TGameSDK reports a login.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using SimpleJSON;

public class NetProxy : MonoBehaviour {

	public MainCore _root;

	/// <summary>
	/// Incoming socket messages waiting for Update, handled first in, first out.
	/// </summary>
	private List<string> _SocketMsgBox;

	public AsynchronousSocketClient SockProxy;
	
	private bool IsSocketConnected = false;

	public virtual void Awake ()
	{
		_SocketMsgBox = new List<string> ();
	}

	/// <summary>
	/// Takes at most one message per frame. The first two characters give the header length in
	/// decimal, so "05hello{}" yields header hello and body {}. A message that is too short or has
	/// a non-numeric prefix throws, is logged and is dropped.
	/// </summary>
	public virtual void Update ()
	{
		if (_SocketMsgBox.Count > 0)
		{
			string msg = _SocketMsgBox[0];
			_SocketMsgBox.RemoveAt(0);
			
			try{
				int header_len=int.Parse(msg.Substring(0,2));
				string header=msg.Substring(2,header_len);//取header数据
				string body=msg.Substring(2+header_len,msg.Length-2-header_len);
				
				_root.socket_in(header,body);
				
			}catch(System.Exception e){
				Debug.Log("socket_response_Exception:" + e);
			}
		}
	}

	public virtual void http_request (string _URL_LINK)
	{
		SceneConfig.instance ().show_loading (true);
		StartCoroutine (_http_request (_URL_LINK));
	}

	/// <summary>
	/// The loading indicator shown by http_request is hidden only after the response event has been
	/// sent.
	/// </summary>
	private IEnumerator _http_request (string _URL_LINK)
	{
		WWW _URL = new WWW (_URL_LINK);
		yield return _URL;
		EventCenter.instance().send(this,"http_response",_URL.text);
		SceneConfig.instance().hide_loading();//网络返回就关闭菊花
	}

	public virtual void file_load (string _FILE_LINK)
	{
		StartCoroutine (_file_load (_FILE_LINK, "file_response"));
	}
	
	public virtual void file_load (string _FILE_LINK, string _CallName)
	{
		StartCoroutine (_file_load (_FILE_LINK, _CallName));
	}

	private IEnumerator _file_load (string _FILE_LINK, string _CallName)
	{
		// Links containing :// go through WWW; any other path is read from disk synchronously
		// within the same call.
		if (_FILE_LINK.Contains ("://")) {
			WWW _FILE = new WWW (_FILE_LINK);
			yield return _FILE;
			EventCenter.instance().send(this,_CallName,_FILE.text);
		} else {
			EventCenter.instance().send(this,_CallName,File.ReadAllText(_FILE_LINK));
		}
		
	}

	public void OnSocketDisConnectServer()
	{
		SockProxy.OnSocketDisConnectServer ();
	}

	public virtual void start_socket_connect ()
	{
		SockProxy.StartSocketConnectServer ();
	}

	/// <summary>
	/// The flag must be set before the 01C message, because send_to_socket drops data while
	/// disconnected; the root is told only after that message.
	/// </summary>
	public virtual void on_socket_connect ()
	{
		IsSocketConnected = true;
		send_to_socket ("01C" + (string)_root.Config ["UserId"]);
		_root.socket_connected ();
	}

	public virtual void on_socket_disconnent (int _State)
	{
		IsSocketConnected = false;
		if (TGameSDK.IsLogined) {
			_root.socket_disconnect ();
		}
		
	}

	public virtual void socket_in (string _Data)
	{
		_SocketMsgBox.Add (_Data);
	}

	/// <summary>
	/// Outgoing data is dropped without notice while not connected.
	/// </summary>
	public virtual void send_to_socket (string _Data)
	{
		if (!IsSocketConnected) { 
			return; 
		}
		SockProxy.send(_Data);
	}

	/// <summary>
	/// Passes showloading to show_loading, then packs the node with area_code_data, which also adds
	/// session fields to it.
	/// </summary>
	public virtual void send_to_socket_php (JSONNode _JsonData,bool showloading = true)
	{
		SceneConfig.instance ().show_loading (showloading);
		send_to_socket (_root.NetDataPackInc.area_code_data (_JsonData));
	}
}
