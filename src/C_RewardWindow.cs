/*
 * Controls the reward window. The parameterless Build override is empty, so only the overload
 * wires anything: it creates the model under the given parent, adopts the supplied viewer and
 * calls init last.
 */
using UnityEngine;

using SimpleJSON;

public class C_RewardWindow : ControlBase
{
	public V_RewardWindow Viewer;
	public M_RewardWindow Modeler;
	public override void Build()
	{
		
	}	
	
	public void Build (GameObject _viewer, Transform _parent)
	{
		name							= "RewardWindow";
		GameObject _model				= BuildModel (typeof(M_RewardWindow));
		_model.transform.parent			= _parent;
		Modeler							= ModelerGameObj.GetComponent (typeof(M_RewardWindow))as M_RewardWindow;
		Modeler.Controler				= this;
		ViewerGameObj					= _viewer;
		Viewer							= ViewerGameObj.GetComponent (typeof( V_RewardWindow ) ) as V_RewardWindow;
		Modeler.Viewer					= Viewer;
		Modeler.init ();
	}
}
