/*
 * Builds the atlas screen: the M_Atlas model first, then the V_Atlas view linked into it, and only
 * then init, which binds the view's buttons.
 */
using UnityEngine;

public class C_Atlas : ControlBase
{
	public V_Atlas			Viewer;
	public M_Atlas			Modeler;
	
	public override void Build()
	{
		name = "Atlas";
		this.BuildModel(typeof(M_Atlas));
		this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_Atlas)) as M_Atlas;
		this.Modeler.Controler = this;

		this.BuildView("V_Atlas");
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_Atlas)) as V_Atlas;
		this.Modeler.Viewer = this.Viewer;
		
		Modeler.init ();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		
		base.Destroy();
	}
}
