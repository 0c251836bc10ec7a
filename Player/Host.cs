// The host: builds what the main scene holds, starts MainCore, runs the loop and carries out the Player's commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
	public const float CommandFrames = 0.2f; // game seconds run after each command
	static Transform uiRoot;

	public static void Boot(string streamingAssetsPath, string dataPath)
	{
		if (statics == null) statics = StaticFields().ToDictionary(f => f, f => f.GetValue(null));
		Engine.SceneOnly.UnionWith(new[] { typeof(MainCore), typeof(NetProxy), typeof(AsynchronousSocketClient) });
		Application.streamingAssetsPath = streamingAssetsPath;
		Application.persistentDataPath = dataPath;

		var ui = new GameObject("UI Root");
		ui.AddComponent("UIRoot");
		var cam = new GameObject("Camera") { tag = "MainCamera" };
		cam.transform.parent = ui.transform;
		cam.AddComponent<Camera>().orthographic = true;
		cam.AddComponent("UICamera");
		var noticePanel = new GameObject("NoticePanel");
		noticePanel.transform.parent = ui.transform;
		noticePanel.AddComponent("UIPanel");
		uiRoot = ui.transform;
		var model = new GameObject("Model");

		var go = new GameObject("MainCore");
		go.SetActive(false);
		var core = go.AddComponent<MainCore>();
		var proxy = go.AddComponent<NetProxy>();
		proxy._root = core;
		proxy.SockProxy = go.AddComponent<AsynchronousSocketClient>();
		core.NetProxyInc = proxy;
		core.Audio = go.AddComponent<AudioSource>();
		core.ButtonClickAudio = Resources.Load<AudioClip>("Audio/ButtonClick");
		core.NGUIRoot = ui.transform;
		core.Model = model.transform;
		core.LoadingMc = Template("Loading");
		core.SystemTipsMc = Template("SystemTips");
		core.NoticeMC = Template("NoticeMC");
		core.NoticePanel = noticePanel.transform;
		go.SetActive(true); // Awake as the scene loads; Start on the first frame
		Engine.Run(CommandFrames);
	}

	static Transform Template(string path) { return ((GameObject)Resources.Load(path)).transform; }

	public static void Shutdown()
	{
		Engine.Reset();
		uiRoot = null;
		if (statics != null) foreach (var kv in statics) kv.Key.SetValue(null, kv.Value);
	}

	// The game's static state (singletons such as SceneConfig.ins, ConnDB.ins, the EventCenter, SDK flags)
	// as it was before the first boot: fields holding null, a value or a string are put back on Shutdown.
	static System.Collections.Generic.Dictionary<FieldInfo, object> statics;
	static System.Collections.Generic.IEnumerable<FieldInfo> StaticFields()
	{
		foreach (Type t in typeof(MainCore).Assembly.GetTypes())
			if (!t.ContainsGenericParameters)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral) continue;
					object v = f.GetValue(null);
					if (v == null || v is string || v.GetType().IsValueType) yield return f;
				}
	}

	/// Runs one Player command and returns what it prints.
	public static string Do(string commandLine)
	{
		string line = (commandLine ?? "").Trim();
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp), arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
		string result = "";
		switch (cmd)
		{
			case "": return "";
			case "quit": Application.Quit(); return "";
			case "show": result = Show(); break;
			case "wait":
				float s;
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out s)) return "bad wait: " + arg;
				Engine.Run(s);
				return "";
			case "click": case "press": case "release": case "tap": case "type": case "drag":
				string path = arg, text = null;
				if (cmd == "type" || cmd == "drag")
				{
					int i = arg.IndexOf(' ');
					path = i < 0 ? arg : arg.Substring(0, i);
					text = i < 0 ? "" : arg.Substring(i + 1);
				}
				GameObject target = At(path);
				if (target == null) return "no object " + path;
				// NGUI's UICamera reaches only objects whose collider is on
				if (cmd != "type" && target.GetComponents<Collider>().Any(c => !c.enabled)) return "collider disabled " + path;
				if (cmd == "drag")
				{
					GameObject to = At(text);
					if (to == null) return "no object " + text;
					Drag(target, to);
				}
				else if (cmd != "type")
				{
					UICamera.currentTouch = new UICamera.MouseOrTouch();
					// A quick touch: pressed for one frame, then released and clicked, as NGUI's camera sends it.
					if (cmd == "tap")
					{
						target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
						Engine.Step();
					}
					if (cmd != "click") target.SendMessage("OnPress", cmd == "press", SendMessageOptions.DontRequireReceiver);
					if (cmd == "click" || cmd == "tap") target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
					UICamera.currentTouch = null;
				}
				else
				{
					UIInput input = target.GetComponents<UIInput>().FirstOrDefault();
					if (input == null) return "no input " + path;
					input.value = text;
					input.Submit();
				}
				break;
			default: return "unknown command " + cmd;
		}
		if (cmd != "show") Engine.DestroyDue();
		Engine.Run(CommandFrames);
		return result;
	}

	// As NGUI's camera does when a touch moves off the pressed object and is lifted over another: press, drag
	// start, drag, drag end (the item drops on the hovered object), drop on that object, release.
	static void Drag(GameObject from, GameObject to)
	{
		UICamera.currentTouch = new UICamera.MouseOrTouch { totalDelta = new Vector2(100f, 0f), clickNotification = UICamera.ClickNotification.None };
		from.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		from.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
		from.SendMessage("OnDrag", UICamera.currentTouch.totalDelta, SendMessageOptions.DontRequireReceiver);
		UICamera.hoveredObject = to;
		from.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
		to.SendMessage("OnDrop", from, SendMessageOptions.DontRequireReceiver);
		from.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		UICamera.currentTouch = null;
		UICamera.hoveredObject = null;
	}

	// PATH: '/'-separated names of active objects under the UI root; name#N is the N-th active child so named.
	static GameObject At(string path)
	{
		Transform t = uiRoot;
		foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
		{
			if (t == null) return null;
			int hash = part.LastIndexOf('#'), n = 0;
			string name = part;
			if (hash >= 0 && int.TryParse(part.Substring(hash + 1), out n)) name = part.Substring(0, hash);
			else n = 0;
			t = Children(t).Where(c => c.name == name).Skip(n).FirstOrDefault();
		}
		return t == null ? null : t.gameObject;
	}

	static Transform[] Children(Transform t)
	{
		return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i)).Where(c => c && c.gameObject.activeSelf).ToArray();
	}

	static string Show()
	{
		var sb = new StringBuilder();
		if (uiRoot) foreach (Transform c in Children(uiRoot)) Print(c, 0, sb);
		return sb.ToString().TrimEnd('\n');
	}

	static void Print(Transform t, int depth, StringBuilder sb)
	{
		GameObject g = t.gameObject;
		sb.Append(' ', depth * 2).Append(g.name);
		foreach (Component c in g.GetComponents<Component>())
		{
			if (c is UILabel) sb.Append(" \"").Append(((UILabel)c).text).Append('"');
			else if (c is UISprite) sb.Append(" [").Append(((UISprite)c).spriteName).Append(']');
			else if (c is UITexture) sb.Append(" [").Append(((UITexture)c).mainTexture ? ((UITexture)c).mainTexture.name : "").Append(']');
			else if (c is UIInput) sb.Append(" <").Append(((UIInput)c).value).Append('>');
			else if (c is UIToggle) sb.Append(((UIToggle)c).value ? " (on)" : " (off)");
			else if (c is UIProgressBar) sb.Append(" {").Append(((UIProgressBar)c).value.ToString("0.##", CultureInfo.InvariantCulture)).Append('}');
		}
		sb.Append('\n');
		foreach (Transform c in Children(t)) Print(c, depth + 1, sb);
	}
}
