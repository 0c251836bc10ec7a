/*
 * Entry state that switches to StateGameInit as soon as it runs.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class StateStart : StateBase{
	
	public StateStart()
	{
	}
	public override void run(){
		change(typeof(StateGameInit));
	}
	
}
