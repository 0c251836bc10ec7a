// Stands in for NGUI's tweens (UITweener, TweenAlpha/Position/Rotation/Scale/Transform, SpringPanel): they move over frames, then run onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	/// <summary>
	/// This stub never reads the curve, so the factor moves linearly with time, while NGUI's
	/// UITweener passes the factor through animationCurve before OnUpdate.
	/// </summary>
	public AnimationCurve animationCurve;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	float mDirection = 1f;
	bool mStarted;
	float mWait;

	public float tweenFactor { get { return mFactor; } set { mFactor = Clamp01(value); OnUpdate(mFactor); } }
	static float Clamp01(float f) { return f < 0f ? 0f : f > 1f ? 1f : f; }

	protected abstract void OnUpdate(float factor);

	void Update()
	{
		if (!mStarted) { mStarted = true; mWait = delay; }
		if (mWait > 0f) { mWait -= Time.deltaTime; return; }
		mFactor += (duration > 0f ? Time.deltaTime / duration : 1f) * mDirection;
		bool done = mDirection > 0f ? mFactor >= 1f : mFactor <= 0f;
		mFactor = Clamp01(mFactor);
		OnUpdate(mFactor);
		if (done) {
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	public void Play() { PlayForward(); }
	public void PlayForward() { mDirection = 1f; enabled = true; }
	public void PlayReverse() { mDirection = -1f; enabled = true; }

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		OnUpdate(mFactor);
	}

	// Shared part of the Begin(...) statics: adds or reuses the tween and starts it from the current value.
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.duration = duration;
		comp.enabled = true;
		return comp;
	}

	protected static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return a + (b - a) * f; }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localPosition = Lerp(from, to, f); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		if (duration <= 0f) { comp.tweenFactor = 1f; comp.enabled = false; }
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float f) { transform.localScale = Lerp(from, to, f); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		if (duration <= 0f) { comp.tweenFactor = 1f; comp.enabled = false; }
		return comp;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void OnUpdate(float f)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = from + (to - from) * f;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(Lerp(from, to, f)); }

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = Begin<TweenRotation>(go, duration);
		comp.from = Euler(go.transform.localRotation);
		comp.to = Euler(rot);
		if (duration <= 0f) { comp.tweenFactor = 1f; comp.enabled = false; }
		return comp;
	}

	// Euler angles in degrees (Z, then X, then Y, as the engine composes them).
	static Vector3 Euler(Quaternion q)
	{
		double sx = 2.0 * (q.w * q.x - q.y * q.z);
		double x = System.Math.Asin(System.Math.Max(-1.0, System.Math.Min(1.0, sx)));
		double y = System.Math.Atan2(2.0 * (q.w * q.y + q.x * q.z), 1.0 - 2.0 * (q.x * q.x + q.y * q.y));
		double z = System.Math.Atan2(2.0 * (q.w * q.z + q.x * q.y), 1.0 - 2.0 * (q.x * q.x + q.z * q.z));
		const double deg = 180.0 / System.Math.PI;
		return new Vector3((float)(x * deg), (float)(y * deg), (float)(z * deg));
	}
}

public class TweenTransform : UITweener
{
	public Transform from, to;
	protected override void OnUpdate(float f)
	{
		if (from == null || to == null) return;
		// Only position and scale follow here; NGUI's TweenTransform also turns the rotation from
		// from.rotation toward to.rotation.
		transform.position = Lerp(from.position, to.position, f);
		transform.localScale = Lerp(from.localScale, to.localScale, f);
	}
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	// Moves the panel toward target a little each frame; the clip offset follows so the content stays put on screen.
	void Update()
	{
		Vector3 before = transform.localPosition;
		float k = 1f - (float)System.Math.Exp(-strength * Time.deltaTime);
		Vector3 after = Lerp(before, target, k);
		Vector3 d = target - after;
		bool done = d.x * d.x + d.y * d.y + d.z * d.z < 0.01f;
		if (done) after = target;
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset = new Vector2(panel.clipOffset.x - (after.x - before.x), panel.clipOffset.y - (after.y - before.y));
		if (done) enabled = false;
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return a + (b - a) * f; }

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}
