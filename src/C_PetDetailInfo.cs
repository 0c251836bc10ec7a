using UnityEngine;

/// <summary>
/// No view of this screen exists, so only the model is built; callers reach it through get_model.
/// </summary>
public class C_PetDetailInfo : ControlBase
{
	public M_PetDetailInfo Modeler;

	public override void Build()
	{
		name = "PetDetailInfo";
		BuildModel(typeof(M_PetDetailInfo));
		Modeler = ModelerGameObj.GetComponent(typeof(M_PetDetailInfo)) as M_PetDetailInfo;
		Modeler.Controler = this;
	}
}
