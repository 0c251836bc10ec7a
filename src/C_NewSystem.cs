using UnityEngine;

/// <summary>
/// No view of this screen exists, so only the model is built; callers reach it through get_model.
/// </summary>
public class C_NewSystem : ControlBase
{
	public M_NewSystem Modeler;

	public override void Build()
	{
		name = "NewSystem";
		BuildModel(typeof(M_NewSystem));
		Modeler = ModelerGameObj.GetComponent(typeof(M_NewSystem)) as M_NewSystem;
		Modeler.Controler = this;
	}
}
