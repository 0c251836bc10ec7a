using UnityEngine;

/// <summary>
/// No view of this screen exists, so only the model is built; callers reach it through get_model.
/// </summary>
public class C_FashionStrength : ControlBase
{
	public M_FashionStrength Modeler;

	public override void Build()
	{
		name = "FashionStrength";
		BuildModel(typeof(M_FashionStrength));
		Modeler = ModelerGameObj.GetComponent(typeof(M_FashionStrength)) as M_FashionStrength;
		Modeler.Controler = this;
	}
}
