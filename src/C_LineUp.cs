/*
 * Builds the lineup screen by creating the model, then the view, linking them, and calling init
 * last, which binds the close button on Viewer. Destroy also tears the model down before the base
 * teardown.
 */
using UnityEngine;

public class C_LineUp : ControlBase {
	public V_LineUp Viewer;
   	public M_LineUp Modeler;
	public C_LineUp(){

	}
	
	public override void Build(){
	  this.name = "LineUp";
      this.BuildModel(typeof(M_LineUp));
      this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_LineUp)) as M_LineUp;
      this.Modeler.Controler = this;
	  this.BuildView("V_LineUp");
	  this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_LineUp)) as V_LineUp;
	  this.Modeler.Viewer = this.Viewer;
      this.Modeler.init();
	}

	public override void Destroy() {
		this.Modeler.Destroy();
		base.Destroy();
	}
}
