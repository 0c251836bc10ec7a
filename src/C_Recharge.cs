/*
 * Starts the recharge screen model-first. Build creates and initializes M_Recharge with no view.
 * ShowView, which the model calls on its first 11-7 reply, builds V_Recharge and then hooks its
 * buttons.
 */
using UnityEngine;

public class C_Recharge :ControlBase
{
	public V_Recharge Viewer;
	public M_Recharge Modeler;
	public C_Recharge()
	{
	}
	public override void Build()
	{
		this.name = "Recharge";
		this.BuildModel(typeof(M_Recharge));
		this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_Recharge))) as M_Recharge;
		this.Modeler.Controler = this;
		this.Modeler.init();
	}
	public override void Destroy()
	{
		this.Modeler.Destroy();
		base.Destroy();
	}
	public void ShowView()
	{
		this.BuildView("V_Recharge");
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_Recharge))) as V_Recharge;
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.addEventListener();
	}
}
