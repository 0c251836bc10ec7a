/*
 * Builds the login screen. The model and view are created in that order and linked, and then init
 * runs on the model once Viewer is set.
 */
using UnityEngine;

public class C_Login : ControlBase {

	public V_Login Viewer;
   	public M_Login Modeler;

	public C_Login(){
	}
	
	public override void Build(){
		this.name = "Login";
		this.BuildModel(typeof(M_Login));
	    this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_Login)) as M_Login;
	    this.Modeler.Controler = this;
		this.BuildView("V_Login");
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_Login)) as V_Login;
		this.Modeler.Viewer = this.Viewer;
	    this.Modeler.init();
	}
}
