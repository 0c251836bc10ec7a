// Stands in for the SimpleJSON plug-in (JSONNode tree: parse, read, build, print).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	public class JSONNode
	{
		public virtual JSONNode this[int aIndex] { get { return new JSONLazyCreator(this, null); } set { } }
		public virtual JSONNode this[string aKey] { get { return new JSONLazyCreator(this, aKey); } set { } }
		public virtual string Value { get { return ""; } set { } }
		public virtual int Count { get { return 0; } }
		public virtual IEnumerable<JSONNode> Childs { get { yield break; } }

		public virtual void Add(string aKey, JSONNode aItem) { }
		public virtual void Add(JSONNode aItem) { Add("", aItem); }
		public virtual JSONNode Remove(string aKey) { return null; }
		public virtual JSONNode Remove(int aIndex) { return null; }

		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
		public virtual int AsInt {
			get {
				int v;
				// A decimal text such as "1.5" truncates to 1 here, while SimpleJSON's
				// int.TryParse-only getter gives 0.
				if (int.TryParse(Value, NumberStyles.Integer, Inv, out v)) return v;
				double d;
				return double.TryParse(Value, NumberStyles.Float, Inv, out d) ? (int)d : 0;
			}
			set { Value = value.ToString(Inv); }
		}
		public virtual float AsFloat {
			get { float v; return float.TryParse(Value, NumberStyles.Float, Inv, out v) ? v : 0f; }
			set { Value = value.ToString(Inv); }
		}
		public virtual double AsDouble {
			get { double v; return double.TryParse(Value, NumberStyles.Float, Inv, out v) ? v : 0d; }
			set { Value = value.ToString("R", Inv); }
		}
		public virtual bool AsBool {
			get {
				bool v;
				// "0" and "null" read as false here, while SimpleJSON treats any non-empty text
				// that is not a bool as true.
				if (bool.TryParse(Value, out v)) return v;
				double d;
				if (double.TryParse(Value, NumberStyles.Float, Inv, out d)) return d != 0;
				return !string.IsNullOrEmpty(Value) && Value != "null";
			}
			set { Value = value ? "true" : "false"; }
		}
		public virtual JSONArray AsArray { get { return this as JSONArray; } }
		public virtual JSONClass AsObject { get { return this as JSONClass; } }

		public override string ToString() { return ""; }

		public static implicit operator JSONNode(string s) { return new JSONData(s); }
		public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }

		// A missing key equals null; a value node equals a string holding its text.
		public static bool operator ==(JSONNode a, object b)
		{
			if (ReferenceEquals(a, b)) return true;
			bool aNull = ReferenceEquals(a, null) || a is JSONLazyCreator;
			if (b == null || b is JSONLazyCreator) return aNull;
			// This compares text here, while SimpleJSON's own operator compares references, so a
			// node never equals a string there.
			if (b is string) return a is JSONData && a.Value == (string)b;
			return false;
		}
		public static bool operator !=(JSONNode a, object b) { return !(a == b); }
		public override bool Equals(object obj) { return ReferenceEquals(this, obj); }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal static string Escape(string s)
		{
			var sb = new StringBuilder();
			foreach (char c in s) {
				switch (c) {
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		// Every scalar (quoted or not: numbers, true, false, null) becomes a JSONData holding its text.
		public static JSONNode Parse(string aJSON)
		{
			if (aJSON == null) return null;
			var stack = new Stack<JSONNode>();
			JSONNode root = null;
			string key = null;
			var tok = new StringBuilder();
			bool quoted = false, had = false;
			int i = 0;
			Action flush = () => {
				if (!had) return;
				var d = new JSONData(quoted ? tok.ToString() : tok.ToString().Trim());
				if (stack.Count > 0) stack.Peek().Add(key ?? "", d); else root = d;
				tok.Length = 0; quoted = false; had = false; key = null;
			};
			while (i < aJSON.Length) {
				char c = aJSON[i];
				switch (c) {
				case '{':
				case '[':
					JSONNode n = c == '{' ? (JSONNode)new JSONClass() : new JSONArray();
					if (stack.Count > 0) stack.Peek().Add(key ?? "", n); else root = n;
					stack.Push(n); key = null; tok.Length = 0; had = false;
					break;
				case '}':
				case ']':
					flush();
					if (stack.Count == 0) throw new Exception("JSON Parse: too many closing brackets");
					stack.Pop();
					break;
				case ':':
					key = tok.ToString().Trim(); tok.Length = 0; quoted = false; had = false;
					break;
				case ',':
					flush();
					break;
				case '"':
					quoted = true; had = true;
					for (i++; i < aJSON.Length && aJSON[i] != '"'; i++) {
						char e = aJSON[i];
						if (e == '\\' && i + 1 < aJSON.Length) {
							e = aJSON[++i];
							switch (e) {
							case 'n': e = '\n'; break;
							case 'r': e = '\r'; break;
							case 't': e = '\t'; break;
							case 'b': e = '\b'; break;
							case 'f': e = '\f'; break;
							case 'u':
								e = (char)int.Parse(aJSON.Substring(i + 1, 4), NumberStyles.AllowHexSpecifier);
								i += 4; break;
							}
						}
						tok.Append(e);
					}
					break;
				case ' ': case '\t': case '\r': case '\n':
					break;
				default:
					if (!quoted) { tok.Append(c); had = true; }
					break;
				}
				i++;
			}
			if (stack.Count > 0) throw new Exception("JSON Parse: unbalanced brackets");
			flush();
			return root;
		}
	}

	public class JSON
	{
		public static JSONNode Parse(string aJSON) { return JSONNode.Parse(aJSON); }
	}

	public class JSONData : JSONNode
	{
		string m_Data;
		public JSONData(string aData) { m_Data = aData; }
		public override string Value { get { return m_Data; } set { m_Data = value; } }
		public override string ToString() { return "\"" + Escape(m_Data ?? "") + "\""; }
	}

	public class JSONArray : JSONNode, IEnumerable
	{
		List<JSONNode> m_List = new List<JSONNode>();
		public override JSONNode this[int aIndex] {
			get { return aIndex < 0 || aIndex >= m_List.Count ? new JSONLazyCreator(this, null) : m_List[aIndex]; }
			set { if (aIndex < 0 || aIndex >= m_List.Count) m_List.Add(value); else m_List[aIndex] = value; }
		}
		public override JSONNode this[string aKey] { get { return new JSONLazyCreator(this, null); } set { m_List.Add(value); } }
		public override int Count { get { return m_List.Count; } }
		public override void Add(string aKey, JSONNode aItem) { m_List.Add(aItem); }
		public void Insert(int aIndex, JSONNode aItem) { m_List.Insert(Math.Max(0, Math.Min(aIndex, m_List.Count)), aItem); }
		public override JSONNode Remove(int aIndex)
		{
			if (aIndex < 0 || aIndex >= m_List.Count) return null;
			JSONNode n = m_List[aIndex];
			m_List.RemoveAt(aIndex);
			return n;
		}
		public override IEnumerable<JSONNode> Childs { get { return m_List.ToArray(); } }
		public IEnumerator GetEnumerator() { return m_List.ToArray().GetEnumerator(); }
		public override string ToString()
		{
			var sb = new StringBuilder("[");
			for (int i = 0; i < m_List.Count; i++) sb.Append(i > 0 ? "," : "").Append(m_List[i].ToString());
			return sb.Append("]").ToString();
		}
	}

	public class JSONClass : JSONNode, IEnumerable
	{
		public Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();
		public override JSONNode this[string aKey] {
			get { JSONNode n; return m_Dict.TryGetValue(aKey, out n) ? n : new JSONLazyCreator(this, aKey); }
			set { m_Dict[aKey] = value; }
		}
		public override JSONNode this[int aIndex] {
			get { return aIndex < 0 || aIndex >= m_Dict.Count ? new JSONLazyCreator(this, null) : new List<JSONNode>(m_Dict.Values)[aIndex]; }
			set { if (aIndex >= 0 && aIndex < m_Dict.Count) m_Dict[new List<string>(m_Dict.Keys)[aIndex]] = value; }
		}
		public override int Count { get { return m_Dict.Count; } }
		public override void Add(string aKey, JSONNode aItem) { m_Dict[string.IsNullOrEmpty(aKey) ? Guid.NewGuid().ToString() : aKey] = aItem; }
		public override JSONNode Remove(string aKey)
		{
			JSONNode n;
			if (!m_Dict.TryGetValue(aKey, out n)) return null;
			m_Dict.Remove(aKey);
			return n;
		}
		public override IEnumerable<JSONNode> Childs { get { return new List<JSONNode>(m_Dict.Values); } }
		public IEnumerator GetEnumerator() { return new List<KeyValuePair<string, JSONNode>>(m_Dict).GetEnumerator(); }
		public override string ToString()
		{
			var sb = new StringBuilder("{");
			foreach (var kv in m_Dict) sb.Append(sb.Length > 1 ? "," : "").Append('"').Append(Escape(kv.Key)).Append("\":").Append(kv.Value.ToString());
			return sb.Append("}").ToString();
		}
	}

	// What a missing key or index reads as: equals null, and joins its parent once something is assigned to it.
	internal class JSONLazyCreator : JSONNode
	{
		JSONNode m_Node;
		string m_Key;
		public JSONLazyCreator(JSONNode aNode, string aKey) { m_Node = aNode; m_Key = aKey; }

		void Set(JSONNode aVal)
		{
			if (ReferenceEquals(m_Node, null)) return;
			if (m_Key == null) m_Node.Add(aVal); else m_Node.Add(m_Key, aVal);
			m_Node = null;
		}
		public override JSONNode this[int aIndex] {
			get { return new JSONLazyCreator(this, null); }
			set { var a = new JSONArray(); a.Add(value); Set(a); }
		}
		public override JSONNode this[string aKey] {
			get { return new JSONLazyCreator(this, aKey); }
			set { var c = new JSONClass(); c.Add(aKey, value); Set(c); }
		}
		public override void Add(string aKey, JSONNode aItem) { var c = new JSONClass(); c.Add(aKey, aItem); Set(c); }
		public override void Add(JSONNode aItem) { var a = new JSONArray(); a.Add(aItem); Set(a); }
		public override string Value { get { return ""; } set { Set(new JSONData(value)); } }
		public override JSONArray AsArray { get { var a = new JSONArray(); Set(a); return a; } }
		public override JSONClass AsObject { get { var c = new JSONClass(); Set(c); return c; } }
	}
}
