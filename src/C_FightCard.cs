using UnityEngine;

/// <summary>
/// One card on the battle field; its model builds the view in init.
/// </summary>
public class C_FightCard : ControlBase
{
	public V_FightCard Viewer;
	public M_FightCard Modeler;
	
	public override void Build()
	{
		name = "FightCard";
		BuildModel(typeof(M_FightCard));
		Modeler = ModelerGameObj.GetComponent(typeof(M_FightCard)) as M_FightCard;
		Modeler.Controler = this;
		Modeler.init();
	}
	
	public void create_view()
	{
		BuildView("V_FightCard");
		Viewer = ViewerGameObj.GetComponent(typeof(V_FightCard)) as V_FightCard;
		Modeler.Viewer = Viewer;
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
