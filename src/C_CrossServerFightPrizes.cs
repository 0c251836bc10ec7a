using UnityEngine;

/// <summary>
/// Controller for the cross-server prizes panel; the first commit has no view class for it, only the model calls.
/// </summary>
public class C_CrossServerFightPrizes : ControlBase {
	public M_CrossServerFightPrizes Modeler;

	public override void Build()
	{
		name = "CrossServerFightPrizes";
		BuildModel(typeof(M_CrossServerFightPrizes));
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFightPrizes)) as M_CrossServerFightPrizes;
		Modeler.Controler = this;
		BuildView("V_CrossServerFightPrizes");
	}
}
