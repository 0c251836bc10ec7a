using UnityEngine;

/// <summary>
/// Model of the recharge gift page; the first commit holds only its name, so nothing more is wired.
/// </summary>
public class M_RechargeGift : ModelBase {
	public V_RechargeGift Viewer;
	public C_RechargeGift Controler;

	public void init()
	{
	}

	public void Destroy()
	{
	}
}
