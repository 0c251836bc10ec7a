using UnityEngine;

/// <summary>
/// Controller for the cross-server report panel; the first commit has no view class for it, only the model calls.
/// </summary>
public class C_CrossServerFightReoprt : ControlBase {
	public M_CrossServerFightReoprt Modeler;

	public override void Build()
	{
		name = "CrossServerFightReoprt";
		BuildModel(typeof(M_CrossServerFightReoprt));
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFightReoprt)) as M_CrossServerFightReoprt;
		Modeler.Controler = this;
		BuildView("V_CrossServerFightReoprt");
	}
}
