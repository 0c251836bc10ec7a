using UnityEngine;
using System;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// TCP client of the area server. Each message is a 4-byte big-endian length and UTF-8 text;
/// connect, disconnect and incoming texts reach NetProxy on the main thread. While a connect or
/// a request ("01P…") waits for its answer, the engine's frames wait for it too.
/// </summary>
public class AsynchronousSocketClient : MonoBehaviour {

	public string Host;
	public int Port;

	private TcpClient client;
	private ConcurrentQueue<int> waits = new ConcurrentQueue<int>();

	private NetProxy Proxy {
		get { return SceneConfig.instance()._root.NetProxyInc; }
	}

	public void StartSocketConnectServer()
	{
		close();
		TcpClient c = new TcpClient();
		client = c;
		string host = Host;
		int port = Port;
		waits.Enqueue(Engine.BeginWait());
		new Thread(() => receive(c, host, port)) { IsBackground = true }.Start();
	}

	private void receive(TcpClient c, string host, int port)
	{
		NetworkStream stream;
		try {
			c.Connect(host, port);
			stream = c.GetStream();
		} catch (Exception) {
			lost(c);
			return;
		}
		Engine.Post(() => { answered(); if (client == c) Proxy.on_socket_connect(); });
		try {
			byte[] len = new byte[4];
			while (read(stream, len)) {
				byte[] data = new byte[(len[0] << 24) | (len[1] << 16) | (len[2] << 8) | len[3]];
				if (!read(stream, data))
					break;
				string msg = Encoding.UTF8.GetString(data);
				bool reply = msg.Length > 2 && msg[2] == 'P';
				Engine.Post(() => { if (reply) answered(); if (client == c) Proxy.socket_in(msg); });
			}
		} catch (Exception) {
		}
		lost(c);
	}

	private void lost(TcpClient c)
	{
		Engine.Post(() => {
			if (client != c)
				return;
			while (answered()) { }
			client = null;
			Proxy.on_socket_disconnent(0);
		});
	}

	// Ends the oldest wait; false when none is left.
	private bool answered()
	{
		int token;
		if (!waits.TryDequeue(out token))
			return false;
		Engine.EndWait(token);
		return true;
	}

	private static bool read(NetworkStream s, byte[] buf)
	{
		for (int got = 0; got < buf.Length; ) {
			int r = s.Read(buf, got, buf.Length - got);
			if (r <= 0)
				return false;
			got += r;
		}
		return true;
	}

	public void send(string _Data)
	{
		TcpClient c = client;
		if (c == null || !c.Connected)
			return;
		byte[] data = Encoding.UTF8.GetBytes(_Data);
		byte[] frame = new byte[4 + data.Length];
		frame[0] = (byte)(data.Length >> 24);
		frame[1] = (byte)(data.Length >> 16);
		frame[2] = (byte)(data.Length >> 8);
		frame[3] = (byte)data.Length;
		data.CopyTo(frame, 4);
		if (_Data.StartsWith("01P"))
			waits.Enqueue(Engine.BeginWait());
		try {
			c.GetStream().Write(frame, 0, frame.Length);
		} catch (Exception) {
			lost(c);
		}
	}

	/// <summary>
	/// Closes the connection on request; NetProxy hears of it as a disconnect.
	/// </summary>
	public void OnSocketDisConnectServer()
	{
		if (client != null) {
			close();
			Engine.Post(() => Proxy.on_socket_disconnent(0));
		}
	}

	private void close()
	{
		TcpClient c = client;
		client = null;
		while (answered()) { }
		if (c != null)
			c.Close();
	}

	public void OnDestroy()
	{
		close();
	}
}
