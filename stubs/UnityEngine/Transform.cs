// Stand-in for UnityEngine.Transform: hierarchy, Find by name/path, local and world position/rotation/scale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		[NonSerialized] Transform parentRef;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentRef; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentRef) return;
			for (Transform t = p; t != null; t = t.parentRef) if (t == this) return;
			Vector3 pos = position, sc = lossyScale; Quaternion rot = rotation;
			if (parentRef != null) parentRef.children.Remove(this);
			parentRef = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(sc.x, ps.x, localScale.x), Div(sc.y, ps.y, localScale.y), Div(sc.z, ps.z, localScale.z));
			}
			Engine.RefreshActivation(gameObject);
		}
		static float Div(float a, float b, float keep) { return Math.Abs(b) < 1e-12f ? keep : a / b; }

		public Transform root { get { Transform t = this; while (t.parentRef != null) t = t.parentRef; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		public void DetachChildren() { foreach (Transform c in children.ToList()) c.parent = null; }

		// Finds a direct child by name, or a descendant by path "a/b". On a placeholder object a plain name
		// that only the art has gives a new placeholder child so named.
		public Transform Find(string name)
		{
			Transform t = Lookup(name);
			if (t == null && gameObject.fromPlaceholder && !destroyed && name.Length > 0 && name.IndexOf('/') < 0)
			{
				t = new GameObject(name) { fromPlaceholder = true }.transform;
				t.SetParent(this, false);
			}
			return t;
		}
		internal Transform Lookup(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				t = t.children.FirstOrDefault(c => !c.destroyed && c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public Vector3 position
		{
			get { return parentRef == null ? localPosition : parentRef.TransformPoint(localPosition); }
			set { localPosition = parentRef == null ? value : parentRef.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentRef == null ? localRotation : parentRef.rotation * localRotation; }
			set { localRotation = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
		}
		/// <summary>
		/// Multiplies scales axis by axis and ignores rotation, so under a rotated non-uniform
		/// parent this differs from Unity, which derives lossyScale from the world matrix.
		/// </summary>
		public Vector3 lossyScale { get { return parentRef == null ? localScale : Vector3.Scale(parentRef.lossyScale, localScale); } }
		/// <summary>
		/// Write-only in this stub; Unity's localEulerAngles can also be read.
		/// </summary>
		public Vector3 localEulerAngles { set { localRotation = Quaternion.Euler(value); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return parentRef == null ? v : parentRef.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentRef != null) p = parentRef.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(v.x, localScale.x, 0), Div(v.y, localScale.y, 0), Div(v.z, localScale.z, 0));
		}
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		internal void Walk(bool includeInactive, Action<Transform> f)
		{
			if (destroyed || (!includeInactive && !gameObject.activeSelf)) return;
			f(this);
			foreach (Transform c in children.ToList()) c.Walk(includeInactive, f);
		}
		public new T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Walk(includeInactive, t => list.AddRange(t.gameObject.components.Where(c => c is T && !c.destroyed).Cast<T>()));
			return list.ToArray();
		}
	}
}
