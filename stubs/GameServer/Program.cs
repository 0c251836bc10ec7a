// Console entry of the game-server stand-in: --http-port (8780) --socket-port (8781) --replies DIR; prints each request and push.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int httpPort = 8780, socketPort = 8781;
			string replies = Path.Combine(AppContext.BaseDirectory, "replies");
			for (int i = 0; i + 1 < args.Length; i += 2) {
				if (args[i] == "--http-port") httpPort = int.Parse(args[i + 1]);
				else if (args[i] == "--socket-port") socketPort = int.Parse(args[i + 1]);
				else if (args[i] == "--replies") replies = args[i + 1];
			}
			var server = new Server(replies, httpPort, socketPort);
			server.Echo = Console.Out;
			server.Start();
			Console.WriteLine("GameServer: http 127.0.0.1:" + server.HttpPort + ", socket 127.0.0.1:" + server.SocketPort + ", replies " + replies);
			var done = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
			done.WaitOne();
			server.Stop();
		}
	}
}
