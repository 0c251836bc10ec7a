// Stands in for NGUI's controls and helpers (UIButton, UIToggle, UIInput, UIProgressBar, UISlider, UIPopupList, UITextList, UIPlaySound, UIEventListener, UICamera, NGUITools, RealTime).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIWidgetContainer
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string pressedSprite;
	string mNormalSprite;
	bool mEnabled = true;

	// Like NGUI, a disabled button turns its collider off, so it takes no clicks.
	public virtual bool isEnabled {
		get { return enabled && mEnabled; }
		set {
			mEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
		}
	}

	public string normalSprite {
		get { return mNormalSprite; }
		set {
			mNormalSprite = value;
			UISprite sp = GetComponent<UISprite>();
			if (sp != null) sp.spriteName = value;
		}
	}

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIToggle : UIWidgetContainer
{
	static List<UIToggle> list = new List<UIToggle>();

	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue;

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }

	// Turning one toggle of a group on turns the others of that group off.
	public bool value {
		get { return mValue; }
		set {
			if (mValue == value) return;
			mValue = value;
			if (value && group != 0)
				foreach (UIToggle t in list.ToArray())
					if (t != this && t != null && t.group == group) t.value = false;
			EventDelegate.Execute(onChange);
		}
	}

	void OnClick()
	{
		if (enabled && (group == 0 || !mValue)) value = !mValue;
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	string mValue = "";

	public string value {
		get { return mValue; }
		set {
			mValue = value ?? "";
			if (label != null) label.text = mValue;
		}
	}

	// Nothing in the game listens for a submit (NGUI's onSubmit list stays empty).
	public void Submit() { }
}

public class UIProgressBar : UIWidgetContainer
{
	public static UIProgressBar current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;

	public float value {
		get { return mValue; }
		set {
			float v = value < 0f ? 0f : value > 1f ? 1f : value;
			if (v == mValue) return;
			mValue = v;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}

public class UISlider : UIProgressBar
{
}

public class UIPopupList : UIWidgetContainer
{
}

public class UITextList : MonoBehaviour
{
	public UILabel textLabel;
	List<string> mLines = new List<string>();

	public void Add(string text) { mLines.Add(text); Show(); }
	public void Clear() { mLines.Clear(); Show(); }
	void Show() { if (textLabel != null) textLabel.text = string.Join("\n", mLines); }
}

public class UIPlaySound : MonoBehaviour
{
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VectorDelegate(GameObject go, Vector2 delta);
	public VectorDelegate onDrag;

	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}
}

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always }

	public class MouseOrTouch
	{
		public Vector2 totalDelta;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	// The touch being handled; null between events (the Player may set it while it presses).
	public static MouseOrTouch currentTouch;
	// The object under the touch (the Player sets it while it drags): where a dragged item is dropped.
	public static GameObject hoveredObject;
}

public static class NGUITools
{
	public static float soundVolume { get; set; } = 1f;
	public static void SetDirty(Object obj) { }
	public static Camera FindCameraForLayer(int layer) { return Camera.main; }
}

public static class RealTime
{
	public static float time { get { return Time.realtimeSinceStartup; } }
}
