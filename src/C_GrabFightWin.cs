/*
 * Creates model then view for the grab win screen, wires the view and this controller into the
 * model, then starts it; cleanup tears the model down first.
 */
using UnityEngine;

/// <summary>
/// Builds the grab fight win screen.
/// </summary>
public class C_GrabFightWin : ControlBase
{
	public V_GrabFightWin Viewer;
	public M_GrabFightWin Modeler;
	
	public override void Build()
	{
		name = "GrabFightWin";
		BuildModel(typeof(M_GrabFightWin));
		Modeler = ModelerGameObj.GetComponent(typeof(M_GrabFightWin)) as M_GrabFightWin;
		Modeler.Controler = this;
		BuildView("V_GrabFightWin");
		Viewer = ViewerGameObj.GetComponent(typeof(V_GrabFightWin)) as V_GrabFightWin;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
