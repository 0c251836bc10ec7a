/*
 * Builds the final stage screen: the model first with its controller link, then the
 * V_CrossServerFightOver view handed to the model, then init.
 */
using UnityEngine;

/// <summary>
/// Controller for the cross-server final stage screen.
/// </summary>
public class C_CrossServerFightOver : ControlBase {
	public V_CrossServerFightOver Viewer;
	public M_CrossServerFightOver Modeler;

	public override void Build()
	{
		name = "CrossServerFightOver";
		BuildModel(typeof(M_CrossServerFightOver));
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFightOver)) as M_CrossServerFightOver;
		Modeler.Controler = this;
		BuildView("V_CrossServerFightOver");
		Viewer = ViewerGameObj.GetComponent(typeof(V_CrossServerFightOver)) as V_CrossServerFightOver;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		// Destroy cleans up the model before the base controller.
		Modeler.Destroy();
		base.Destroy();
	}
}
