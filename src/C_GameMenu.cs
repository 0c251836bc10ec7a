/*
 * Creates the game menu's model and view, gives the model both this controller and the view, and
 * calls init only once both are set.
 */
using UnityEngine;

public class C_GameMenu : ControlBase
{
	public V_GameMenu Viewer;
	public M_GameMenu Modeler;

	public override void Build()
	{
		name = "GameMenu";
		BuildModel(typeof(M_GameMenu));
		Modeler = ModelerGameObj.GetComponent(typeof(M_GameMenu)) as M_GameMenu;
		Modeler.Controler = this;
		BuildView("V_GameMenu");
		Viewer = ViewerGameObj.GetComponent(typeof(V_GameMenu)) as V_GameMenu;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
