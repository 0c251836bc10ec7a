using UnityEngine;

/// <summary>
/// Controller for the cross-server reward preview; the first commit has no view class for it, only the model calls.
/// </summary>
public class C_CrossServerReward : ControlBase {
	public M_CrossServerReward Modeler;

	public override void Build()
	{
		name = "CrossServerReward";
		BuildModel(typeof(M_CrossServerReward));
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerReward)) as M_CrossServerReward;
		Modeler.Controler = this;
		BuildView("V_CrossServerReward");
	}
}
