using UnityEngine;

/// <summary>
/// Top banner of the fight (round text, dropped cards).
/// </summary>
public class C_FightTop : ControlBase
{
	public V_FightTop Viewer;
	public M_FightTop Modeler;
	
	public override void Build()
	{
		name = "FightTop";
		BuildModel(typeof(M_FightTop));
		Modeler = ModelerGameObj.GetComponent(typeof(M_FightTop)) as M_FightTop;
		Modeler.Controler = this;
		Modeler.init();
	}
	
	public void create_view()
	{
		BuildView("V_FightTop");
		Viewer = ViewerGameObj.GetComponent(typeof(V_FightTop)) as V_FightTop;
		Modeler.Viewer = Viewer;
	}
}
