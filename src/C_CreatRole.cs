/*
 * Builds the character-creation screen in a fixed order. The model comes first and gets its
 * Controler link. The view is built next and handed to the model. init runs last, because it binds
 * buttons on that Viewer and would fail on a null reference if called earlier.
 */
using UnityEngine;

public class C_CreatRole : ControlBase {
	public V_CreatRole Viewer;
   	public M_CreatRole Modeler;
	public C_CreatRole(){

	}
	
	public override void Build(){
	  this.name = "CreatRole";
      this.BuildModel(typeof(M_CreatRole));
      this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_CreatRole)) as M_CreatRole;
      this.Modeler.Controler = this;
	  this.BuildView("V_CreatRole");
	  this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_CreatRole)) as V_CreatRole;
	  this.Modeler.Viewer = this.Viewer;
      this.Modeler.init();
	}
}
