/*
 * Builds the revive panel's model and runs init without a view; create_view adds the
 * V_FightElitePanel view when asked, and Destroy cleans up the model before the base controller.
 */
using UnityEngine;

/// <summary>
/// Elite-copy revive panel shown during a fight.
/// </summary>
public class C_FightElitePanel : ControlBase
{
	public V_FightElitePanel Viewer;
	public M_FightElitePanel Modeler;
	
	public override void Build()
	{
		name = "FightElitePanel";
		BuildModel(typeof(M_FightElitePanel));
		Modeler = ModelerGameObj.GetComponent(typeof(M_FightElitePanel)) as M_FightElitePanel;
		Modeler.Controler = this;
		Modeler.init();
	}
	
	public void create_view()
	{
		BuildView("V_FightElitePanel");
		Viewer = ViewerGameObj.GetComponent(typeof(V_FightElitePanel)) as V_FightElitePanel;
		// The view reaches the model only here, after init has already run.
		Modeler.Viewer = Viewer;
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
