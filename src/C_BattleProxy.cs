using UnityEngine;

/// <summary>
/// Holds the battle proxy model, which sends each mode's fight request and opens the battle with
/// the reply. It has no view.
/// </summary>
public class C_BattleProxy : ControlBase
{
	public M_BattleProxy Modeler;
	
	public override void Build()
	{
		name = "BattleProxy";
		BuildModel(typeof(M_BattleProxy));
		Modeler = ModelerGameObj.GetComponent(typeof(M_BattleProxy)) as M_BattleProxy;
		Modeler.Controler = this;
		Modeler.init();
	}
}
