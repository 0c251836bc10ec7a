using UnityEngine;

/// <summary>
/// Result screen of which the first commit holds only the name: builds its model, which takes
/// the fight reply (no view exists for it).
/// </summary>
public class C_CrossServerFightResult : ControlBase
{
	public M_CrossServerFightResult Modeler;
	
	public override void Build()
	{
		name = "CrossServerFightResult";
		BuildModel(typeof(M_CrossServerFightResult));
		Modeler = ModelerGameObj.GetComponent(typeof(M_CrossServerFightResult)) as M_CrossServerFightResult;
		Modeler.Controler = this;
	}
}
