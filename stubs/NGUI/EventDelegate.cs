// Stands in for NGUI's EventDelegate as this project customised it: target.method(EventData) called by reflection.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	MonoBehaviour mTarget;
	string mMethodName;
	EventData mData;
	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) : this(target, methodName, null) { }
	public EventDelegate(MonoBehaviour target, string methodName, EventData data)
	{
		mTarget = target;
		mMethodName = methodName;
		mData = data;
	}

	// Calls the method with the EventData when it takes one parameter, or with none.
	public bool Execute()
	{
		if (mCallback != null) { mCallback(); return true; }
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		for (System.Type t = mTarget.GetType(); t != null; t = t.BaseType) {
			foreach (MethodInfo m in t.GetMethods(flags | BindingFlags.DeclaredOnly)) {
				if (m.Name != mMethodName) continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length > 1) continue;
				try { m.Invoke(mTarget, ps.Length == 1 ? new object[] { mData } : null); }
				catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
				return true;
			}
		}
		Debug.Log("EventDelegate: no method " + mMethodName + " on " + mTarget.GetType().Name);
		return false;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null) del.Execute();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		foreach (EventDelegate del in list)
			if (del != null && del.mCallback == callback) return del;
		var d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}
}
