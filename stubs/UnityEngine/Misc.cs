// Stand-ins for Unity's Time, Debug, Application, Screen, Handheld and PlayerPrefs (one JSON file under persistentDataPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		static double now, unscaledNow;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get { return (float)unscaledNow; } }
		public static float timeScale { get; set; } = 1f;
		internal static void Advance(float step)
		{
			unscaledNow += step;
			deltaTime = step * timeScale; now += (double)step * timeScale;
		}
		internal static void ResetClock() { now = unscaledNow = 0; deltaTime = 0; timeScale = 1f; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception e)
		{
			if (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.Error.WriteLine("Exception: " + e);
		}
	}

	public static class Application
	{
		static string streaming, persistent;
		public static string streamingAssetsPath { get { return streaming ?? Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } set { streaming = value; } }
		public static string persistentDataPath { get { return persistent ?? Path.Combine(AppContext.BaseDirectory, "PlayerData"); } set { persistent = value; PlayerPrefs.Unload(); } }
		/// <summary>
		/// Only prints the URL to standard output; Unity opens it with the system's handler.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
	}

	public static class Handheld
	{
		/// <summary>
		/// Plays nothing and always reports success; Unity plays the movie full screen on handheld
		/// devices.
		/// </summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return true; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		internal static void Unload() { values = null; }
		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
				{
					try { values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File)); }
					catch { }
					if (values == null) values = new Dictionary<string, JsonElement>();
				}
				return values;
			}
		}
		/// <summary>
		/// Every set writes the whole file at once; Unity keeps changes in memory until Save or
		/// quit.
		/// </summary>
		static void Set(string key, object v) { Values[key] = JsonSerializer.SerializeToElement(v); Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static int GetInt(string key)
		{
			JsonElement e;
			return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int i) ? i : 0;
		}
		public static float GetFloat(string key, float defaultValue)
		{
			JsonElement e;
			return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values));
		}
	}
}
