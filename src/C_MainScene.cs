/*
 * Builds the main scene's model and its V_MainScene view, links them through the model's Controler
 * and Viewer fields, then calls init; Destroy runs model cleanup first.
 */
using UnityEngine;

public class C_MainScene : ControlBase
{
	public V_MainScene Viewer;
	public M_MainScene Modeler;

	public override void Build()
	{
		name = "MainScene";
		BuildModel(typeof(M_MainScene));
		Modeler = ModelerGameObj.GetComponent(typeof(M_MainScene)) as M_MainScene;
		Modeler.Controler = this;
		BuildView("V_MainScene");
		Viewer = ViewerGameObj.GetComponent(typeof(V_MainScene)) as V_MainScene;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
