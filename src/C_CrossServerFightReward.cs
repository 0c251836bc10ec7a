using UnityEngine;

/// <summary>
/// Controller for the cross-server champion reward panel; the first commit has no view class for it, only the model calls.
/// </summary>
public class C_CrossServerFightReward : ControlBase {
	public M_CrossServerFightReward Modeler;

	public override void Build()
	{
		name = "CrossServerFightReward";
		BuildModel(typeof(M_CrossServerFightReward));
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFightReward)) as M_CrossServerFightReward;
		Modeler.Controler = this;
		BuildView("V_CrossServerFightReward");
	}
}
