/*
 * Builds and starts the duplicate model straight away, but creates a view only when showView is
 * called with a view name; the V_Duplicate component of that view is then handed to the model.
 */
using UnityEngine;

public class C_Duplicate : ControlBase
{
	public V_Duplicate		Viewer;
	public M_Duplicate		Modeler;
	
	public override void Build()
	{
		this.name = "Duplicate";
		
		BuildModel(typeof(M_Duplicate));
		Modeler = ModelerGameObj.GetComponent(typeof(M_Duplicate)) as M_Duplicate;
		Modeler.Controler = this;
		Modeler.init();
	}
	
	public void showView(string viewname)
	{
		BuildView(viewname);
		Viewer = ViewerGameObj.GetComponent(typeof(V_Duplicate)) as V_Duplicate;
		Modeler.Viewer = Viewer;
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
