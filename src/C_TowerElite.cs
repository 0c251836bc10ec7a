/*
 * Controller for TowerElite, built in model-then-view order so the model holds this controller and
 * the view before init runs.
 */
using UnityEngine;

public class C_TowerElite : ControlBase
{
	public M_TowerElite Modeler;
	public V_TowerElite Viewer;	
	public override void Build ()
	{
		name = "TowerElite";
		buildModel();
		buildView();
		Modeler.init();
	}
	private void buildModel()
	{
		BuildModel(typeof(M_TowerElite));
		Modeler = ModelerGameObj.GetComponent(typeof(M_TowerElite)) as M_TowerElite;
		Modeler.Controler = this;
	}
	
	private void buildView()
	{
		BuildView("V_TowerElite");
		Viewer = ViewerGameObj.GetComponent(typeof(V_TowerElite)) as V_TowerElite;
		Modeler.Viewer = Viewer;		
	}	
	public override void Destroy()
	{
		// Lets the model release its own state before base.Destroy runs.
		Modeler.Destroy();
		base.Destroy();
	}
}
