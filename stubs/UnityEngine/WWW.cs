// Stand-in for UnityEngine.WWW: http(s) GET on a background task, files read directly; completion seen on the main thread.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(Engine.WaitTimeout - 500) };
		volatile bool done;
		byte[] data = new byte[0];
		string err;
		AssetBundle bundle;
		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("http://") || url.StartsWith("https://"))
			{
				int token = Engine.BeginWait();
				Task.Run(async () =>
				{
					byte[] d = null; string e = null;
					try
					{
						var r = await client.GetAsync(url);
						d = await r.Content.ReadAsByteArrayAsync();
						if (!r.IsSuccessStatusCode) e = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
					catch (Exception x) { e = x.Message; }
					// completion becomes visible at the start of a frame, like Unity's main-thread update
					Engine.Post(() => { data = d ?? new byte[0]; err = e; done = true; Engine.EndWait(token); });
				});
			}
			else
			{
				string path = url.StartsWith("file://") ? url.Substring(7) : url;
				try { data = File.ReadAllBytes(path); } catch (Exception x) { err = x.Message; }
				done = true;
			}
		}

		public bool isDone { get { return done; } }
		public string error { get { return err; } }
		public byte[] bytes { get { return data; } }
		public string text { get { return done ? System.Text.Encoding.UTF8.GetString(data) : ""; } }
		public AssetBundle assetBundle
		{
			get
			{
				// Wraps the raw bytes as one TextAsset; Unity parses them as an asset bundle.
				if (bundle == null && done && err == null)
					bundle = new AssetBundle { name = url, main = new TextAsset { name = Path.GetFileNameWithoutExtension(url), data = data } };
				return bundle;
			}
		}

		/// <summary>
		/// Ignores version and caches nothing, unlike Unity.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
	}
}
