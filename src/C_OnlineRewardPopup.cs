using UnityEngine;

/// <summary>
/// No view of this screen exists, so only the model is built; callers reach it through get_model.
/// </summary>
public class C_OnlineRewardPopup : ControlBase
{
	public M_OnlineRewardPopup Modeler;

	public override void Build()
	{
		name = "OnlineRewardPopup";
		BuildModel(typeof(M_OnlineRewardPopup));
		Modeler = ModelerGameObj.GetComponent(typeof(M_OnlineRewardPopup)) as M_OnlineRewardPopup;
		Modeler.Controler = this;
	}
}
