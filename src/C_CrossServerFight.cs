/*
 * Sets up the bracket screen: the model is added and told its controller, the V_CrossServerFight
 * view is built and passed to it, and init runs once both links exist.
 */
using UnityEngine;

/// <summary>
/// Controller for the cross-server bracket screen.
/// </summary>
public class C_CrossServerFight : ControlBase {
	public V_CrossServerFight Viewer;
	public M_CrossServerFight Modeler;

	public override void Build()
	{
		name = "CrossServerFight";
		BuildModel(typeof(M_CrossServerFight));
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFight)) as M_CrossServerFight;
		Modeler.Controler = this;
		BuildView("V_CrossServerFight");
		Viewer = ViewerGameObj.GetComponent(typeof(V_CrossServerFight)) as V_CrossServerFight;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
