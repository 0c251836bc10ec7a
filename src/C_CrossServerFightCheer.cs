/*
 * Builds the bet popup's model and V_CrossServerFightCheer view; the view goes to the model before
 * init, and on Destroy the model is cleaned up before the base controller.
 */
using UnityEngine;

/// <summary>
/// Controller for the cross-server bet popup.
/// </summary>
public class C_CrossServerFightCheer : ControlBase {
	public V_CrossServerFightCheer Viewer;
	public M_CrossServerFightCheer Modeler;

	public override void Build()
	{
		name = "CrossServerFightCheer";
		BuildModel(typeof(M_CrossServerFightCheer));
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFightCheer)) as M_CrossServerFightCheer;
		Modeler.Controler = this;
		BuildView("V_CrossServerFightCheer");
		Viewer = ViewerGameObj.GetComponent(typeof(V_CrossServerFightCheer)) as V_CrossServerFightCheer;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
