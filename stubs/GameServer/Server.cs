// Stand-in for the game's main HTTP server and area socket server: answers every request from reply files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
	public class Server
	{
		readonly string repliesDir;
		TcpListener http, socket;
		int httpPort, socketPort;
		readonly List<string> received = new List<string>();
		readonly List<TcpClient> clients = new List<TcpClient>();
		readonly List<Stream> sockets = new List<Stream>();
		readonly Dictionary<string, string> pushed = new Dictionary<string, string>();
		volatile bool running;
		/// <summary>When set, each received request is also written here.</summary>
		public TextWriter Echo;

		public string RepliesDir => repliesDir;
		public int HttpPort => httpPort;
		public int SocketPort => socketPort;

		/// <summary>A copy of every request received so far: "http PATH JSON", "connect USERID", "area A-B JSON".</summary>
		public List<string> Received { get { lock (received) return new List<string>(received); } }

		public Server(string repliesDir, int httpPort, int socketPort)
		{
			this.repliesDir = repliesDir;
			this.httpPort = httpPort;
			this.socketPort = socketPort;
		}

		/// <summary>Listens on the ports; after a Stop it listens on the same ports again.</summary>
		public void Start()
		{
			running = true;
			http = new TcpListener(IPAddress.Loopback, httpPort);
			socket = new TcpListener(IPAddress.Loopback, socketPort);
			http.Start();
			socket.Start();
			httpPort = ((IPEndPoint)http.LocalEndpoint).Port;
			socketPort = ((IPEndPoint)socket.LocalEndpoint).Port;
			Accept(http, ServeHttp);
			Accept(socket, ServeSocket);
			Pushes(false);
			new Thread(() => { while (running) { Thread.Sleep(100); Pushes(true); } }) { IsBackground = true }.Start();
		}

		/// <summary>Sends each push file that was added or changed since the last look to every connected client.</summary>
		void Pushes(bool send)
		{
			string dir = Path.Combine(repliesDir, "push");
			if (!Directory.Exists(dir))
				return;
			foreach (string f in Directory.GetFiles(dir, "*.json")) {
				string text;
				try {
					text = Reply("push/" + Path.GetFileName(f));
					JsonDocument.Parse(text).Dispose();
				} catch (Exception) {
					continue; // still being written: looked at again next time
				}
				lock (pushed) {
					string old;
					if (pushed.TryGetValue(f, out old) && old == text)
						continue;
					pushed[f] = text;
				}
				if (!send)
					continue;
				string code = Path.GetFileNameWithoutExtension(f);
				Echo?.WriteLine("push " + code);
				lock (sockets)
					foreach (Stream s in sockets)
						try { Send(s, "S" + code, text); } catch (IOException) { }
			}
		}

		public void Stop()
		{
			running = false;
			http.Stop();
			socket.Stop();
			lock (clients) foreach (var c in clients) c.Close();
		}

		void Accept(TcpListener listener, Action<TcpClient> serve)
		{
			new Thread(() => {
				while (running) {
					TcpClient c;
					try { c = listener.AcceptTcpClient(); } catch { return; }
					lock (clients) clients.Add(c);
					new Thread(() => { try { serve(c); } catch (Exception e) { if (running) Console.Error.WriteLine("GameServer: " + e.Message); } finally { c.Close(); lock (clients) clients.Remove(c); } }) { IsBackground = true }.Start();
				}
			}) { IsBackground = true }.Start();
		}

		void Log(string entry)
		{
			lock (received) received.Add(entry);
			Echo?.WriteLine(entry);
		}

		/// <summary>Url-decodes a ?code= value and drops its 32-hex signature.</summary>
		static string DecodeCode(string escaped)
		{
			string text = WebUtility.UrlDecode(escaped);
			return text.Length >= 32 ? text.Substring(0, text.Length - 32) : text;
		}

		string Reply(string file)
		{
			string path = Path.Combine(repliesDir, file);
			if (!File.Exists(path))
				return null;
			return File.ReadAllText(path).Replace("{{SOCKET_PORT}}", SocketPort.ToString()).Replace("{{HTTP_PORT}}", HttpPort.ToString());
		}

		void ServeHttp(TcpClient c)
		{
			var stream = c.GetStream();
			var reader = new StreamReader(stream, Encoding.ASCII);
			string line = reader.ReadLine();
			if (line == null)
				return;
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			string target = line.Split(' ')[1];
			int q = target.IndexOf('?');
			string path = (q < 0 ? target : target.Substring(0, q)).Trim('/');
			string json = string.Empty;
			if (q >= 0)
				foreach (string pair in target.Substring(q + 1).Split('&'))
					if (pair.StartsWith("code="))
						json = DecodeCode(pair.Substring(5));
			Log("http " + path + " " + json);
			byte[] body;
			if (path.EndsWith("data.unity3d")) {
				string file = Path.Combine(repliesDir, Path.GetFileName(path));
				body = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
			} else {
				string text = Reply("http/" + path + ".json");
				if (text == null) {
					Console.Error.WriteLine("GameServer: no reply file for http " + path);
					text = "{\"code\":1,\"content\":{}}";
				}
				body = Encoding.UTF8.GetBytes(text);
			}
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(body, 0, body.Length);
			stream.Flush();
		}

		void ServeSocket(TcpClient c)
		{
			var stream = c.GetStream();
			try {
				Serve(stream);
			} finally {
				lock (sockets) sockets.Remove(stream);
			}
		}

		void Serve(Stream stream)
		{
			string msg;
			while ((msg = ReadFrame(stream)) != null) {
				int len = int.Parse(msg.Substring(0, 2));
				string head = msg.Substring(2, len), body = msg.Substring(2 + len);
				if (head == "C") {
					Log("connect " + body);
					string pushDir = Path.Combine(repliesDir, "push");
					if (Directory.Exists(pushDir))
						foreach (string f in Directory.GetFiles(pushDir, "*.json"))
							Send(stream, "S" + Path.GetFileNameWithoutExtension(f), Reply("push/" + Path.GetFileName(f)));
					lock (sockets) sockets.Add(stream);
				} else if (head == "P") {
					int q = body.IndexOf("?code=");
					string json = DecodeCode(body.Substring(q + 6));
					string code;
					using (var doc = JsonDocument.Parse(json))
						code = doc.RootElement.GetProperty("code").GetString();
					Log("area " + code + " " + json);
					string reply = Reply("area/" + code + ".json");
					if (reply == null) {
						Console.Error.WriteLine("GameServer: no reply file for area " + code);
						reply = "{\"code\":1,\"content\":{}}";
					}
					Send(stream, "P" + code, reply);
				}
			}
		}

		static string ReadFrame(Stream s)
		{
			byte[] len = ReadExactly(s, 4);
			if (len == null)
				return null;
			byte[] data = ReadExactly(s, (len[0] << 24) | (len[1] << 16) | (len[2] << 8) | len[3]);
			return data == null ? null : Encoding.UTF8.GetString(data);
		}

		static byte[] ReadExactly(Stream s, int n)
		{
			byte[] buf = new byte[n];
			for (int got = 0; got < n; ) {
				int r = s.Read(buf, got, n - got);
				if (r <= 0)
					return null;
				got += r;
			}
			return buf;
		}

		static void Send(Stream s, string head, string body)
		{
			byte[] data = Encoding.UTF8.GetBytes(head.Length.ToString("00") + head + body);
			byte[] frame = new byte[4 + data.Length];
			frame[0] = (byte)(data.Length >> 24); frame[1] = (byte)(data.Length >> 16); frame[2] = (byte)(data.Length >> 8); frame[3] = (byte)data.Length;
			data.CopyTo(frame, 4);
			lock (s) s.Write(frame, 0, frame.Length);
		}
	}
}
