using UnityEngine;

/// <summary>
/// No view of this screen exists, so only the model is built; callers reach it through get_model.
/// </summary>
public class C_HunterSoul : ControlBase
{
	public M_HunterSoul Modeler;

	public override void Build()
	{
		name = "HunterSoul";
		BuildModel(typeof(M_HunterSoul));
		Modeler = ModelerGameObj.GetComponent(typeof(M_HunterSoul)) as M_HunterSoul;
		Modeler.Controler = this;
	}
}
