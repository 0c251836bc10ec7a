using UnityEngine;

/// <summary>
/// Payload of an event: who sent it, its name and its data.
/// </summary>
public class EventData
{
	public object Sender;
	public string Name;
	public object Data;

	public EventData(object _Sender) : this(_Sender, null, null)
	{
	}

	public EventData(object _Sender, string _Name) : this(_Sender, _Name, null)
	{
	}

	public EventData(object _Sender, string _Name, object _Data)
	{
		Sender = _Sender;
		Name = _Name;
		Data = _Data;
	}
}
