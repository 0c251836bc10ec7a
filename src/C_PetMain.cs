using UnityEngine;

/// <summary>
/// No view of this screen exists, so only the model is built; callers reach it through get_model.
/// </summary>
public class C_PetMain : ControlBase
{
	public M_PetMain Modeler;

	public override void Build()
	{
		name = "PetMain";
		BuildModel(typeof(M_PetMain));
		Modeler = ModelerGameObj.GetComponent(typeof(M_PetMain)) as M_PetMain;
		Modeler.Controler = this;
	}
}
