using UnityEngine;

/// <summary>
/// Result screen of which the first commit holds only the name: builds its model, which takes
/// the fight reply (no view exists for it).
/// </summary>
public class C_PkFightResult : ControlBase
{
	public M_PkFightResult Modeler;
	
	public override void Build()
	{
		name = "PkFightResult";
		BuildModel(typeof(M_PkFightResult));
		Modeler = ModelerGameObj.GetComponent(typeof(M_PkFightResult)) as M_PkFightResult;
		Modeler.Controler = this;
	}
}
