/*
 * Routes named events to MonoBehaviour listeners found by reflection. Listeners are kept per name
 * with a flag saying whether their calls are deferred. send calls plain listeners at once and
 * parks deferred ones in AsynCalls; Update first runs the parked calls, then dispatches each
 * queued asyn_send event to all its listeners. Registration is checked again before each call, so
 * a listener removed or destroyed in the meantime is skipped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

/// <summary>
/// Event bus. A listener is called through its method named like the event (one EventData
/// parameter, or none). add listeners are called at once by send; asyn_add listeners and every
/// asyn_send event are delivered in the next Update.
/// </summary>
public class EventCenter : MonoBehaviour
{
	private static EventCenter _Instance;

	private class Listener
	{
		public MonoBehaviour Target;
		public bool Asyn;
	}

	private Dictionary<string, List<Listener>> ListenerMap = new Dictionary<string, List<Listener>>();
	private List<EventData> AsynQueue = new List<EventData>();
	private List<KeyValuePair<Listener, EventData>> AsynCalls = new List<KeyValuePair<Listener, EventData>>();

	public static EventCenter instance()
	{
		// Unity's equality makes a destroyed instance compare as null, so a fresh object with
		// empty listener maps replaces it.
		if (_Instance == null) {
			GameObject _GO = new GameObject("EventCenter");
			_Instance = _GO.AddComponent<EventCenter>();
		}
		return _Instance;
	}

	public void add(MonoBehaviour _Listener, string _Name)
	{
		register(_Listener, _Name, false);
	}

	public void asyn_add(MonoBehaviour _Listener, string _Name)
	{
		register(_Listener, _Name, true);
	}

	private void register(MonoBehaviour _Listener, string _Name, bool _Asyn)
	{
		List<Listener> _List;
		if (!ListenerMap.TryGetValue(_Name, out _List)) {
			_List = new List<Listener>();
			ListenerMap[_Name] = _List;
		}
		// Registering the same object twice for a name keeps a single entry; the last add or
		// asyn_add decides whether its calls are deferred.
		foreach (Listener _L in _List) {
			if (_L.Target == _Listener) {
				_L.Asyn = _Asyn;
				return;
			}
		}
		_List.Add(new Listener { Target = _Listener, Asyn = _Asyn });
	}

	public void remove(MonoBehaviour _Listener, string _Name)
	{
		List<Listener> _List;
		if (ListenerMap.TryGetValue(_Name, out _List)) {
			_List.RemoveAll(_L => _L.Target == _Listener);
		}
	}

	public void send(object _Sender, string _Name)
	{
		send(_Sender, _Name, null);
	}

	public void send(object _Sender, string _Name, object _Data)
	{
		dispatch(new EventData(_Sender, _Name, _Data), false);
	}

	public void asyn_send(object _Sender, string _Name)
	{
		asyn_send(_Sender, _Name, null);
	}

	public void asyn_send(object _Sender, string _Name, object _Data)
	{
		AsynQueue.Add(new EventData(_Sender, _Name, _Data));
	}

	void Update()
	{
		// Copied and cleared first, so calls parked while these run, for example by a listener
		// calling send, wait for the next Update.
		List<KeyValuePair<Listener, EventData>> _Calls = new List<KeyValuePair<Listener, EventData>>(AsynCalls);
		AsynCalls.Clear();
		foreach (KeyValuePair<Listener, EventData> _Call in _Calls) {
			if (isListening(_Call.Key, _Call.Value.Name)) {
				call(_Call.Key.Target, _Call.Value);
			}
		}
		List<EventData> _Events = new List<EventData>(AsynQueue);
		AsynQueue.Clear();
		foreach (EventData _ED in _Events) {
			// Dispatched as now, so deferred listeners are called here directly instead of being
			// parked for another frame.
			dispatch(_ED, true);
		}
	}

	private void dispatch(EventData _ED, bool _Now)
	{
		List<Listener> _List;
		if (!ListenerMap.TryGetValue(_ED.Name, out _List)) {
			return;
		}
		// A copy: listeners may add or remove while being called.
		foreach (Listener _L in _List.ToArray()) {
			if (_L.Asyn && !_Now) {
				AsynCalls.Add(new KeyValuePair<Listener, EventData>(_L, _ED));
			} else if (isListening(_L, _ED.Name)) {
				call(_L.Target, _ED);
			}
		}
	}

	private bool isListening(Listener _L, string _Name)
	{
		List<Listener> _List;
		// Matched by Listener object, not by target: after remove and a new add, calls parked for
		// the old entry are still dropped. A destroyed target compares as null and is skipped.
		return _L.Target != null && ListenerMap.TryGetValue(_Name, out _List) && _List.Contains(_L);
	}

	private static void call(MonoBehaviour _Target, EventData _ED)
	{
		const BindingFlags _Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		MethodInfo _NoArg = null;
		// Searches from the most derived type upward; the first method with the event's name and
		// an EventData or object parameter wins at once, otherwise the first parameterless one is
		// used, and nothing is called if neither exists.
		for (Type _T = _Target.GetType(); _T != null; _T = _T.BaseType) {
			foreach (MethodInfo _M in _T.GetMethods(_Flags | BindingFlags.DeclaredOnly)) {
				if (_M.Name != _ED.Name) {
					continue;
				}
				ParameterInfo[] _Params = _M.GetParameters();
				if (_Params.Length == 1 && _Params[0].ParameterType.IsAssignableFrom(typeof(EventData))) {
					invoke(_M, _Target, new object[] { _ED });
					return;
				}
				if (_Params.Length == 0 && _NoArg == null) {
					_NoArg = _M;
				}
			}
		}
		if (_NoArg != null) {
			invoke(_NoArg, _Target, null);
		}
	}

	private static void invoke(MethodInfo _M, object _Target, object[] _Args)
	{
		try {
			_M.Invoke(_Target, _Args);
		} catch (TargetInvocationException e) {
			// Rethrows the listener's own exception with its stack trace; it leaves the current
			// pass, so later listeners of that pass are not called.
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
	}
}
