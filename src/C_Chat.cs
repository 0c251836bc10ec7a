/*
 * Builds the chat window by creating its model and its "V_Chat" view, linking them to each other
 * and to this controller, then starting the model with init; Destroy tears down the model first.
 */
using UnityEngine;

public class C_Chat : ControlBase{
	public V_Chat Viewer;
	public M_Chat Modeler;
	
	public C_Chat (){
	}
	
	public override void Build (){
		name = "Chat";
		BuildModel (typeof(M_Chat));
		Modeler = ModelerGameObj.GetComponent (typeof(M_Chat)) as M_Chat;
		Modeler.Controler = this;
		
		BuildView ("V_Chat");
		Viewer = ViewerGameObj.GetComponent (typeof(V_Chat)) as V_Chat;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}

	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
}
