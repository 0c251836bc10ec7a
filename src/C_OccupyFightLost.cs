/*
 * Model, then view, then init, so the model holds both links before it starts.
 */
using UnityEngine;

/// <summary>
/// Builds the occupy fight lose screen.
/// </summary>
public class C_OccupyFightLost : ControlBase
{
	public V_OccupyFightLost Viewer;
	public M_OccupyFightLost Modeler;
	
	public override void Build()
	{
		name = "OccupyFightLost";
		BuildModel(typeof(M_OccupyFightLost));
		Modeler = ModelerGameObj.GetComponent(typeof(M_OccupyFightLost)) as M_OccupyFightLost;
		Modeler.Controler = this;
		// The view is loaded by the name V_OccupyFightLost; the component fetched below must be on
		// it.
		BuildView("V_OccupyFightLost");
		Viewer = ViewerGameObj.GetComponent(typeof(V_OccupyFightLost)) as V_OccupyFightLost;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
