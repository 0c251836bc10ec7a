using UnityEngine;

/// <summary>
/// Model of the cross-server sign-up stage. The first commit has no view for it, so setTop (the
/// purse bar refresh the other stages do) has nothing to fill.
/// </summary>
public class M_CrossServerFightPrepare : ModelBase {
	public C_CrossServerFightPrepare Controler;

	public void setTop()
	{
	}
}
