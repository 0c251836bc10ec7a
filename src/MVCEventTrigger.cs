using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The project's button: runs onClick when clicked, onPress when pressed and onRelease when let go.
/// </summary>
public class MVCEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();

	public void OnClick()
	{
		EventDelegate.Execute(onClick);
	}

	public void OnPress(bool _Pressed)
	{
		EventDelegate.Execute(_Pressed ? onPress : onRelease);
	}
}
