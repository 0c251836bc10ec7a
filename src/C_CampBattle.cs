using UnityEngine;

/// <summary>
/// Controller for the camp battle screen (MVCConfig CampBattle); the same build order as C_Menu.
/// </summary>
public class C_CampBattle : ControlBase {
	public V_CampBattle Viewer;
	public M_CampBattle Modeler;

	public override void Build()
	{
		name = "CampBattle";
		BuildModel(typeof(M_CampBattle));
		Modeler = ModelerGameObj.GetComponent(typeof(M_CampBattle)) as M_CampBattle;
		Modeler.Controler = this;
		BuildView("V_CampBattle");
		Viewer = ViewerGameObj.GetComponent(typeof(V_CampBattle)) as V_CampBattle;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
