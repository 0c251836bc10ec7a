using UnityEngine;

/// <summary>
/// Result screen of which the first commit holds only the name: builds its model, which takes
/// the fight reply (no view exists for it).
/// </summary>
public class C_BossAccount : ControlBase
{
	public M_BossAccount Modeler;
	
	public override void Build()
	{
		name = "BossAccount";
		BuildModel(typeof(M_BossAccount));
		Modeler = ModelerGameObj.GetComponent(typeof(M_BossAccount)) as M_BossAccount;
		Modeler.Controler = this;
	}
}
