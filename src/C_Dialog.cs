/*
 * Builds the dialog model and runs its init at once; the V_Dialog view comes later, through
 * create_view.
 */
using UnityEngine;

/// <summary>
/// Story dialog of a fight.
/// </summary>
public class C_Dialog : ControlBase
{
	public V_Dialog Viewer;
	public M_Dialog Modeler;
	
	public override void Build()
	{
		name = "Dialog";
		BuildModel(typeof(M_Dialog));
		Modeler = ModelerGameObj.GetComponent(typeof(M_Dialog)) as M_Dialog;
		Modeler.Controler = this;
		Modeler.init();
	}
	
	/// <summary>
	/// Until this is called, this controller has given the model no view.
	/// </summary>
	public void create_view()
	{
		BuildView("V_Dialog");
		Viewer = ViewerGameObj.GetComponent(typeof(V_Dialog)) as V_Dialog;
		Modeler.Viewer = Viewer;
	}
}
