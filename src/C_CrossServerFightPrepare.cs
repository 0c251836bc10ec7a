using UnityEngine;

/// <summary>
/// Controller for the cross-server sign-up stage (MVCConfig CrossServerFightPrepare); only the model calls are known, so it builds no view.
/// </summary>
public class C_CrossServerFightPrepare : ControlBase {
	public M_CrossServerFightPrepare Modeler;

	public override void Build()
	{
		name = "CrossServerFightPrepare";
		BuildModel(typeof(M_CrossServerFightPrepare));
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFightPrepare)) as M_CrossServerFightPrepare;
		Modeler.Controler = this;
	}
}
