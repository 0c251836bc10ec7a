// Placeholder assets: a prefab path whose last segment names a MonoBehaviour gives a template carrying it, inspector
// fields filled with child objects; optional values come from <exe dir>/Resources/<path>.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	static class Placeholders
	{
		public const int ArrayLength = 10; // default length of filled arrays
		const int MaxDepth = 2;
		static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		internal static void Clear() { cache.Clear(); }

		internal static Object Load(string path, Type type)
		{
			string key = path + "|" + type.FullName;
			Object o;
			if (cache.TryGetValue(key, out o) && o) return o;
			string last = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				var g = new GameObject(last) { isTemplate = true, wasActive = false, fromPlaceholder = true };
				// A prefab not named after its behaviour names it in its values file: {"$type": "V_Squad", ...}.
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
				using (JsonDocument doc = File.Exists(file) ? JsonDocument.Parse(File.ReadAllText(file)) : null)
				{
					JsonElement named;
					Type t = Engine.FindType(doc != null && doc.RootElement.TryGetProperty("$type", out named) ? named.GetString() : last);
					if (t != null && typeof(MonoBehaviour).IsAssignableFrom(t))
					{
						Component c = AddFilled(g, t, 0);
						if (doc != null) Apply(c, g, doc.RootElement);
					}
				}
				o = typeof(Component).IsAssignableFrom(type) ? (Object)g.GetComponent(type) : g;
			}
			else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
			{
				o = (Object)Activator.CreateInstance(type);
				o.name = path;
			}
			return cache[key] = o;
		}

		internal static bool CanAdd(Type t)
		{
			t = Concrete(t);
			return t != null && typeof(Component).IsAssignableFrom(t) && t != typeof(Transform) && !Engine.SceneOnly.Contains(t) && t.GetConstructor(Type.EmptyTypes) != null;
		}

		// An abstract component type (e.g. UITweener) is stood in for by its first concrete subclass by name.
		static Dictionary<Type, Type> concrete = new Dictionary<Type, Type>();
		static Type Concrete(Type t)
		{
			if (!t.IsAbstract) return t;
			Type c;
			if (!concrete.TryGetValue(t, out c))
				concrete[t] = c = t.Assembly.GetTypes().Where(x => t.IsAssignableFrom(x) && !x.IsAbstract && x.GetConstructor(Type.EmptyTypes) != null)
					.OrderBy(x => x.Name, StringComparer.Ordinal).FirstOrDefault();
			return c;
		}

		internal static Component AddFilled(GameObject g, Type t, int depth)
		{
			var c = (Component)Activator.CreateInstance(Concrete(t));
			Fill(c, g, depth);
			g.Attach(c);
			if (made != null) made.Add(c);
			return c;
		}

		// What GetComponent adds to a placeholder object stood in the prefab all along: when the object was
		// active once (at Instantiate) and is now in an inactive hierarchy, its new components have had Awake.
		static List<Component> made;
		internal static Component AddMissing(GameObject g, Type t, int depth)
		{
			bool wake = g.everActive && !g.activeInHierarchy;
			made = wake ? new List<Component>() : null;
			Component c = AddFilled(g, t, depth);
			List<Component> woken = made;
			made = null;
			if (wake) foreach (Component m in woken) Engine.Wake(m);
			return c;
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized) yield return f;
		}

		// Fills an object's public fields: objects/components get child objects named after the field;
		// past MaxDepth arrays and lists are left empty.
		static void Fill(object target, GameObject host, int depth)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				Type ft = f.FieldType;
				if (f.GetValue(target) != null) continue;
				if (ft.IsArray)
				{
					Type et = ft.GetElementType();
					int n = IsObject(et) && depth < MaxDepth ? ArrayLength : 0;
					var a = Array.CreateInstance(et, n);
					for (int i = 0; i < n; i++) a.SetValue(Make(et, host, f.Name + "[" + i + "]", depth), i);
					f.SetValue(target, a);
				}
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
				else if ((IsObject(ft) || IsPlain(ft)) && depth < MaxDepth) f.SetValue(target, Make(ft, host, f.Name, depth));
			}
		}
		static bool IsObject(Type t) { return t == typeof(GameObject) || CanAdd(t) || t == typeof(Transform); }
		static bool IsPlain(Type t) { return t.IsClass && t.IsSerializable && t.Namespace == null && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null; }

		// A child object `name` under host carrying what type t needs; a plain serializable class
		// gets its object fields pointed at that one child.
		static object Make(Type t, GameObject host, string name, int depth)
		{
			var g = new GameObject(name) { fromPlaceholder = true };
			g.transform.SetParent(host.transform, false);
			if (t == typeof(GameObject)) return g;
			if (t == typeof(Transform)) return g.transform;
			if (typeof(Component).IsAssignableFrom(t)) return AddFilled(g, t, depth + 1);
			object o = Activator.CreateInstance(t);
			foreach (FieldInfo f in Fields(t))
				if (f.FieldType == typeof(GameObject)) f.SetValue(o, g);
				else if (f.FieldType == typeof(Transform)) f.SetValue(o, g.transform);
				else if (CanAdd(f.FieldType)) f.SetValue(o, g.GetComponent(f.FieldType));
			return o;
		}

		// Inspector values: {"Field": value, "ArrayField": {"length": 3}, "Map": [{"Name": "buffword"}]}; on an object,
		// "active": false leaves it inactive in the prefab, "parent": "Name" moves it under that object of its host,
		// "child": "Name" gives it an empty child so named (after "components", GetComponent adds nothing to it), "components": ["T", ...] gives it just those components
		// (and a key naming a field of one of them sets that field); {"on": "Other"} makes a component field the one on Other's object.
		static void Apply(object target, GameObject host, JsonElement json)
		{
			foreach (JsonProperty p in json.EnumerateObject())
			{
				GameObject g = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
				if (g != null && p.Name == "active") { g.SetActive(p.Value.GetBoolean()); continue; }
				// (a component field's own values name a block beside it, under its parent: a grid inside its scroll view)
				if (g != null && p.Name == "parent") { g.transform.SetParent(Block(g == host ? host.transform.parent.gameObject : host, p.Value.GetString()), false); continue; }
				if (g != null && p.Name == "child") { new GameObject(p.Value.GetString()) { fromPlaceholder = g.fromPlaceholder }.transform.SetParent(g.transform, false); continue; }
				if (g != null && p.Name == "components")
				{
					// The object carries just these components (GetComponent adds no other); a field that takes one
					// of its other components points at it (an input's label on its own object).
					foreach (JsonElement e in p.Value.EnumerateArray())
					{
						Type t = Engine.FindType(e.GetString());
						if (g.Find(t) != null) continue;
						var c = (Component)Activator.CreateInstance(t);
						foreach (FieldInfo sf in Fields(t))
						{
							Component own = typeof(Component).IsAssignableFrom(sf.FieldType) && sf.FieldType != typeof(Transform) ? g.Find(sf.FieldType) : null;
							if (own != null) sf.SetValue(c, own);
						}
						Fill(c, g, 0);
						g.Attach(c);
					}
					g.fromPlaceholder = false;
					continue;
				}
				// On a nested object "$type" gives it that (filled) behaviour, whose fields the following values set.
				if (p.Name == "$type") { if (g != null) target = g.GetComponent(Engine.FindType(p.Value.GetString())); continue; }
				object owner = target;
				FieldInfo f = target.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public);
				// On an object, a field of one of its components.
				if (f == null && g != null && (target is GameObject || target is Transform))
					foreach (Component c in g.components)
						if ((f = c.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public)) != null) { owner = c; break; }
				if (f == null) { Debug.LogWarning("placeholder: no field " + p.Name + " in " + target.GetType().Name); continue; }
				JsonElement v = p.Value;
				Type ft = f.FieldType;
				JsonElement on;
				if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty("on", out on))
				{
					// {"on": "Field"}: the component on the object of that other field (a button's own collider).
					Remove(f.GetValue(owner));
					f.SetValue(owner, On(owner, on, ft));
					continue;
				}
				if (ft.IsArray && (v.ValueKind == JsonValueKind.Array || v.ValueKind == JsonValueKind.Object))
				{
					Type et = ft.GetElementType();
					int n = v.ValueKind == JsonValueKind.Array ? v.GetArrayLength() : v.GetProperty("length").GetInt32();
					var old = f.GetValue(owner) as Array;
					if (old != null) foreach (object e in old) Remove(e);
					var a = Array.CreateInstance(et, n);
					for (int i = 0; i < n; i++)
					{
						JsonElement ev = v.ValueKind == JsonValueKind.Array ? v[i] : default(JsonElement);
						// An element {"on": "Field"} is that other field's object (an array of the view's named dots).
						if (ev.ValueKind == JsonValueKind.Object && ev.TryGetProperty("on", out on)) { a.SetValue(On(owner, on, et), i); continue; }
						string name = ev.ValueKind == JsonValueKind.Object && ev.TryGetProperty("Name", out JsonElement nm) ? nm.GetString() : p.Name + "[" + i + "]";
						object e = IsObject(et) || IsPlain(et) ? Make(et, host, name, 0) : Convert(ev, et);
						if (ev.ValueKind == JsonValueKind.Object) Apply(e is Transform ? ((Transform)e).gameObject : e, host, ev);
						a.SetValue(e, i);
					}
					f.SetValue(owner, a);
				}
				else if (v.ValueKind == JsonValueKind.Array && ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)
					&& ft.GetGenericArguments()[0].GetConstructor(new[] { typeof(MonoBehaviour), typeof(string) }) != null)
				{
					// An EventDelegate list (a tween's onFinished): [{"method": "Destroy"}] calls that method of the prefab's behaviour.
					var list = (System.Collections.IList)Activator.CreateInstance(ft);
					MonoBehaviour mb = host.transform.root.gameObject.components.OfType<MonoBehaviour>().FirstOrDefault();
					foreach (JsonElement e in v.EnumerateArray())
						list.Add(Activator.CreateInstance(ft.GetGenericArguments()[0], mb, e.GetProperty("method").GetString()));
					f.SetValue(owner, list);
				}
				else if (v.ValueKind == JsonValueKind.Object) { object cur = f.GetValue(owner); if (cur != null) Apply(cur, cur is Component ? ((Component)cur).gameObject : host, v); }
				else f.SetValue(owner, Convert(v, ft));
			}
		}
		static object On(object owner, JsonElement field, Type t)
		{
			object other = owner.GetType().GetField(field.GetString()).GetValue(owner);
			GameObject og = other is GameObject ? (GameObject)other : ((Component)other).gameObject;
			return t == typeof(GameObject) ? og : (object)og.GetComponent(t);
		}
		// The object so named right under the host (the prefab root, or the nested object whose values these are), made empty when missing.
		static Transform Block(GameObject host, string name)
		{
			Transform r = host.transform;
			Transform b = r.Lookup(name);
			if (b == null) { b = new GameObject(name) { fromPlaceholder = true }.transform; b.SetParent(r, false); }
			return b;
		}
		static void Remove(object e)
		{
			Object o = e as Object;
			if (o == null && e != null) o = e.GetType().GetFields().Select(f => f.GetValue(e)).OfType<GameObject>().FirstOrDefault();
			if (o is Component) o = ((Component)o).gameObject;
			if (o != null) Engine.DestroyNow(o);
		}
		static object Convert(JsonElement v, Type t)
		{
			if (v.ValueKind == JsonValueKind.Undefined || v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			return JsonSerializer.Deserialize(v.GetRawText(), t, new JsonSerializerOptions { IncludeFields = true });
		}
	}
}
