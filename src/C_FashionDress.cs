using UnityEngine;

/// <summary>
/// No view of this screen exists, so only the model is built; callers reach it through get_model.
/// </summary>
public class C_FashionDress : ControlBase
{
	public M_FashionDress Modeler;

	public override void Build()
	{
		name = "FashionDress";
		BuildModel(typeof(M_FashionDress));
		Modeler = ModelerGameObj.GetComponent(typeof(M_FashionDress)) as M_FashionDress;
		Modeler.Controler = this;
	}
}
