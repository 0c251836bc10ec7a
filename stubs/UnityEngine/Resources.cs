// Stand-in for UnityEngine.Resources: missing prefabs and art come back as placeholders (see Placeholders).
using System;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return Placeholders.Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance) { return Placeholders.Load(path, systemTypeInstance); }
		public static T Load<T>(string path) where T : Object { return Placeholders.Load(path, typeof(T)) as T; }
		public static void UnloadAsset(Object assetToUnload) { }
	}
}
