/// <summary>
/// Elite point.精英副本据点类
/// </summary>
using UnityEngine;

public class C_ElitePoint : ControlBase 
{
	public V_ElitePoint			Viewer;
	public M_ElitePoint			Modeler;
	
	/// <summary>
	/// Builds the model and then the V_ElitePoint view in one method, and calls init only after
	/// both Controler and Viewer are set on the model.
	/// </summary>
	public override void Build()
	{
		this.name = "ElitePoint";

		BuildModel(typeof(M_ElitePoint));
		Modeler = ModelerGameObj.GetComponent(typeof(M_ElitePoint)) as M_ElitePoint;
		Modeler.Controler = this;

		BuildView("V_ElitePoint");
		Viewer = ViewerGameObj.GetComponent(typeof(V_ElitePoint)) as V_ElitePoint;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
	{
		base.Destroy();
		Modeler.Destroy();
	}
}
