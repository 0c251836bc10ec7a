using UnityEngine;

/// <summary>
/// Controller for the mine screen (MVCConfig Mineral); the same build order as C_Menu.
/// </summary>
public class C_Mineral : ControlBase {
	public V_Mineral Viewer;
	public M_Mineral Modeler;

	public override void Build()
	{
		name = "Mineral";
		BuildModel(typeof(M_Mineral));
		Modeler = ModelerGameObj.GetComponent(typeof(M_Mineral)) as M_Mineral;
		Modeler.Controler = this;
		BuildView("V_Mineral");
		Viewer = ViewerGameObj.GetComponent(typeof(V_Mineral)) as V_Mineral;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
