using UnityEngine;

/// <summary>
/// Controller for the cross-server round detail; the first commit has no view class for it, only the model calls.
/// </summary>
public class C_CrossServerRoundDetail : ControlBase {
	public M_CrossServerRoundDetail Modeler;

	public override void Build()
	{
		name = "CrossServerRoundDetail";
		BuildModel(typeof(M_CrossServerRoundDetail));
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerRoundDetail)) as M_CrossServerRoundDetail;
		Modeler.Controler = this;
		BuildView("V_CrossServerRoundDetail");
	}
}
