using UnityEngine;

/// <summary>
/// No view of this screen exists, so only the model is built; callers reach it through get_model.
/// </summary>
public class C_UpgradeFightSoul : ControlBase
{
	public M_UpgradeFightSoul Modeler;

	public override void Build()
	{
		name = "UpgradeFightSoul";
		BuildModel(typeof(M_UpgradeFightSoul));
		Modeler = ModelerGameObj.GetComponent(typeof(M_UpgradeFightSoul)) as M_UpgradeFightSoul;
		Modeler.Controler = this;
	}
}
