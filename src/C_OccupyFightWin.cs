/*
 * Assembles the occupy win screen: the model is made and linked first, the view is loaded and
 * handed to it, and only then does init run; teardown goes model then base.
 */
using UnityEngine;

/// <summary>
/// Builds the occupy fight win screen.
/// </summary>
public class C_OccupyFightWin : ControlBase
{
	public V_OccupyFightWin Viewer;
	public M_OccupyFightWin Modeler;
	
	public override void Build()
	{
		name = "OccupyFightWin";
		BuildModel(typeof(M_OccupyFightWin));
		Modeler = ModelerGameObj.GetComponent(typeof(M_OccupyFightWin)) as M_OccupyFightWin;
		Modeler.Controler = this;
		BuildView("V_OccupyFightWin");
		Viewer = ViewerGameObj.GetComponent(typeof(V_OccupyFightWin)) as V_OccupyFightWin;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
