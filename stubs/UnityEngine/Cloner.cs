// Instantiate's copier: clones a hierarchy with all components, remapping references that point inside it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).gameObject : null;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (src == null)
			{
				Object o = (Object)New(original.GetType());
				CopyFields(original, o, map);
				o.name = original.name + "(Clone)";
				return o;
			}
			var root = new GameObject(src.name + "(Clone)");
			root.isTemplate = true; // suspended until every field is copied
			root.wasActive = false;
			Build(src, root, map);
			foreach (var kv in map.ToList())
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
			root.isTemplate = false;
			Engine.RefreshActivation(root);
			return (Object)map[original];
		}

		static void Build(GameObject src, GameObject dst, Dictionary<object, object> map)
		{
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.activeSelfFlag = src.activeSelfFlag;
			dst.layer = src.layer; dst.tag = src.tag;
			dst.fromPlaceholder = src.fromPlaceholder;
			Transform s = src.transform, d = dst.transform;
			d.localPosition = s.localPosition; d.localRotation = s.localRotation; d.localScale = s.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)New(c.GetType());
				map[c] = n;
				dst.Attach(n);
			}
			foreach (Transform child in s.children.ToList())
			{
				if (child.destroyed) continue;
				var g = new GameObject(child.name);
				g.transform.SetParent(d, false);
				Build(child.gameObject, g, map);
			}
		}

		static object New(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] fs;
			if (fieldCache.TryGetValue(type, out fs)) return fs;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				list.AddRange(t.GetFields(Flags).Where(f => !f.IsNotSerialized && !f.IsInitOnly && !f.IsLiteral));
			return fieldCache[type] = list.ToArray();
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map, int depth = 0)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
			{
				object v = f.GetValue(from);
				bool copy;
				object r = Remap(v, f.FieldType, map, depth, out copy);
				if (copy) f.SetValue(to, r);
			}
		}

		static object Element(object e, Dictionary<object, object> map, int depth)
		{
			bool copy;
			object r = Remap(e, e == null ? typeof(object) : e.GetType(), map, depth + 1, out copy);
			return copy ? r : e;
		}

		// Value for the clone's field; copy=false leaves the clone's own (constructor) value, as Unity
		// does for what it does not serialize.
		static object Remap(object v, Type type, Dictionary<object, object> map, int depth, out bool copy)
		{
			copy = true;
			if (v == null || v is string || type.IsPrimitive || type.IsEnum) return v;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			if (v is Delegate || depth > 7) { copy = false; return null; }
			// Any struct is copied whole here, whether or not it is marked Serializable. Unity
			// copies a custom struct only if it is marked Serializable.
			if (v.GetType().IsValueType) return v;
			if (v is Array)
			{
				var a = (Array)v;
				var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Element(a.GetValue(i), map, depth), i);
				return n;
			}
			Type vt = v.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(vt);
				foreach (object e in (IList)v) n.Add(Element(e, map, depth));
				return n;
			}
			if (vt.IsSerializable && !(v is IDictionary) && vt.Namespace != "System")
			{
				object n = New(vt);
				CopyFields(v, n, map, depth + 1);
				return n;
			}
			copy = false;
			return null;
		}
	}
}
