/*
 * Builds the shop. It creates M_Shop, then the V_Shop view, and links them both ways before
 * calling init. Destroy tears down the model before the base control.
 */
using UnityEngine;

public class C_Shop :ControlBase
{
	public V_Shop Viewer;
	public M_Shop Modeler;
	public C_Shop()
	{
	}
	public override void Build()
	{
		this.name = "Shop";
		this.BuildModel(typeof(M_Shop));
		this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_Shop))) as M_Shop;
		this.Modeler.Controler = this;
		this.BuildView("V_Shop");
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_Shop))) as V_Shop;
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();
	}
	public override void Destroy()
	{
		this.Modeler.Destroy();
		base.Destroy();
	}
}
