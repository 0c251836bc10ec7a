using UnityEngine;

/// <summary>
/// No view of this screen exists, so only the model is built; callers reach it through get_model.
/// </summary>
public class C_OnlineReward : ControlBase
{
	public M_OnlineReward Modeler;

	public override void Build()
	{
		name = "OnlineReward";
		BuildModel(typeof(M_OnlineReward));
		Modeler = ModelerGameObj.GetComponent(typeof(M_OnlineReward)) as M_OnlineReward;
		Modeler.Controler = this;
	}
}
