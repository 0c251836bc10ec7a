// Stands in for the HOTween 1.x tween engine: To(target, duration, parms) moves fields/properties over frames.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseInQuad, EaseOutQuad, EaseOutExpo }
	public enum PathType { Linear, Curved }

	public class TweenParms
	{
		internal List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal EaseType ease = EaseType.EaseOutExpo;
		internal float delay;
		internal TweenDelegate.TweenCallback onComplete;

		public TweenParms Prop(string p_propName, object p_endVal) { props.Add(new KeyValuePair<string, object>(p_propName, p_endVal)); return this; }
		public TweenParms Ease(EaseType p_easeType) { ease = p_easeType; return this; }
		public TweenParms Delay(float p_delay) { delay = p_delay; return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback p_function) { onComplete = p_function; return this; }
	}

	public class Tweener
	{
		internal object target;
		internal float duration, elapsed;
		internal TweenParms parms;
		internal bool started;
		internal MemberInfo[] members;
		internal object[] from;

		object Get(MemberInfo m) { return m is PropertyInfo ? ((PropertyInfo)m).GetValue(target, null) : ((FieldInfo)m).GetValue(target); }
		void Set(MemberInfo m, object v)
		{
			Type t = m is PropertyInfo ? ((PropertyInfo)m).PropertyType : ((FieldInfo)m).FieldType;
			if (t == typeof(int)) v = Convert.ToInt32(Math.Round(Convert.ToDouble(v)));
			else if (t == typeof(float) && !(v is float)) v = Convert.ToSingle(v);
			if (m is PropertyInfo) ((PropertyInfo)m).SetValue(target, v, null); else ((FieldInfo)m).SetValue(target, v);
		}

		void Start()
		{
			started = true;
			int n = parms.props.Count;
			members = new MemberInfo[n];
			from = new object[n];
			for (int i = 0; i < n; i++) {
				string name = parms.props[i].Key;
				Type t = target.GetType();
				members[i] = (MemberInfo)t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance) ?? t.GetField(name, BindingFlags.Public | BindingFlags.Instance);
				if (members[i] != null) from[i] = Get(members[i]);
			}
		}

		// Advances by dt; returns false once finished.
		internal bool Step(float dt)
		{
			var uo = target as UnityEngine.Object;
			if (target == null || (uo is UnityEngine.Object && uo == null)) return false;
			elapsed += dt;
			if (elapsed < parms.delay) return true;
			if (!started) Start();
			float t = duration <= 0 ? 1f : Mathf.Clamp01((elapsed - parms.delay) / duration);
			float e = Eased(t);
			for (int i = 0; i < members.Length; i++) {
				if (members[i] == null) continue;
				object to = parms.props[i].Value;
				var path = to as PlugVector3Path;
				if (path != null) {
					Vector3 pos = path.At((Vector3)from[i], e);
					Set(members[i], pos);
					if (path.orient && target is Transform) path.Orient((Transform)target, (Vector3)from[i], e);
				} else Set(members[i], Lerp(from[i], to, e));
			}
			if (t < 1f) return true;
			if (parms.onComplete != null) parms.onComplete();
			return false;
		}

		float Eased(float t)
		{
			switch (parms.ease) {
			case EaseType.EaseInQuad: return t * t;
			case EaseType.EaseOutQuad: return t * (2f - t);
			case EaseType.EaseOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			default: return t;
			}
		}

		static object Lerp(object a, object b, float t)
		{
			if (b is Vector3) return Vector3.Lerp((Vector3)a, (Vector3)b, t);
			if (b is Vector2) return Vector2.Lerp((Vector2)a, (Vector2)b, t);
			if (b is Color) return Color.Lerp((Color)a, (Color)b, t);
			double x = Convert.ToDouble(a), y = Convert.ToDouble(b);
			return x + (y - x) * t;
		}
	}

	public class HOTween : MonoBehaviour
	{
		static HOTween driver;
		List<Tweener> tweens = new List<Tweener>();

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			if (driver == null) {
				var go = new GameObject("HOTween");
				driver = go.AddComponent<HOTween>();
			}
			var tw = new Tweener { target = p_target, duration = p_duration, parms = p_parms };
			driver.tweens.Add(tw);
			return tw;
		}

		void Update()
		{
			foreach (Tweener tw in tweens.ToArray())
				if (!tw.Step(Time.deltaTime)) tweens.Remove(tw);
		}
	}
}

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3Path
	{
		Vector3[] points;
		PathType type;
		internal bool orient, is2D;

		public PlugVector3Path(Vector3[] p_path, PathType p_type) { points = p_path; type = p_type; }
		/// <summary>
		/// p_lookAhead is ignored in this stub: Orient always compares path points 0.01 of t before
		/// and after the current one, while HOTween uses the look-ahead amount to set how far along
		/// the path the target looks.
		/// </summary>
		public PlugVector3Path OrientToPath(float p_lookAhead) { orient = true; return this; }
		public PlugVector3Path Is2D(bool p_is2D) { is2D = p_is2D; return this; }

		// The path runs from the start value through every point, each segment taking an equal share of t.
		internal Vector3 At(Vector3 start, float t)
		{
			var pts = new List<Vector3>();
			pts.Add(start);
			pts.AddRange(points);
			int segs = pts.Count - 1;
			if (segs < 1) return start;
			float f = Mathf.Clamp01(t) * segs;
			int i = Mathf.Min((int)f, segs - 1);
			float u = f - i;
			if (type == PathType.Linear) return Vector3.Lerp(pts[i], pts[i + 1], u);
			Vector3 p0 = pts[Mathf.Max(i - 1, 0)], p1 = pts[i], p2 = pts[i + 1], p3 = pts[Mathf.Min(i + 2, segs)];
			return 0.5f * ((2f * p1) + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
		}

		internal void Orient(Transform tr, Vector3 start, float t)
		{
			Vector3 d = At(start, Mathf.Min(t + 0.01f, 1f)) - At(start, Mathf.Max(t - 0.01f, 0f));
			if (d.sqrMagnitude <= 0f) return;
			if (is2D) tr.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg);
			else tr.rotation = Quaternion.LookRotation(d);
		}
	}
}
