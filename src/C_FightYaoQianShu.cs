/*
 * Builds and starts the model at once but defers the view: create_view, which needs Build first
 * because it writes to Modeler, loads the view later and hands it over, so init runs before any
 * Viewer is passed in.
 */
using UnityEngine;

/// <summary>
/// Money-tree panel shown during a money-tree fight.
/// </summary>
public class C_FightYaoQianShu : ControlBase
{
	public V_FightYaoQianShu Viewer;
	public M_FightYaoQianShu Modeler;
	
	public override void Build()
	{
		name = "FightYaoQianShu";
		BuildModel(typeof(M_FightYaoQianShu));
		Modeler = ModelerGameObj.GetComponent(typeof(M_FightYaoQianShu)) as M_FightYaoQianShu;
		Modeler.Controler = this;
		Modeler.init();
	}
	
	public void create_view()
	{
		BuildView("V_FightYaoQianShu");
		Viewer = ViewerGameObj.GetComponent(typeof(V_FightYaoQianShu)) as V_FightYaoQianShu;
		Modeler.Viewer = Viewer;
	}
}
