/*
 * Builds the invite-code screen. The model is created and linked to this controller, then the view
 * is built and given to the model. init comes last because it binds the confirm button on Viewer.
 */
using UnityEngine;

public class C_InviteCode : ControlBase {
	public V_InviteCode Viewer;
   	public M_InviteCode Modeler;
	public C_InviteCode(){

	}
	
	public override void Build(){
	  this.name = "InviteCode";
      this.BuildModel(typeof(M_InviteCode));
      this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_InviteCode)) as M_InviteCode;
      this.Modeler.Controler = this;
	  this.BuildView("V_InviteCode");
	  this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_InviteCode)) as V_InviteCode;
	  this.Modeler.Viewer = this.Viewer;
      this.Modeler.init();
	}
}
