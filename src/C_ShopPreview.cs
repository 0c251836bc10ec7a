/*
 * Builds the shop preview: the model, then the V_ShopPreview view assigned to the model, then
 * init. Destroy clears the model before the base control.
 */
using UnityEngine;

public class C_ShopPreview : ControlBase
{
	public V_ShopPreview Viewer;
	public M_ShopPreview Modeler;
	public C_ShopPreview()
	{
	}
	public override void Build()
	{
		this.name = "ShopPreview";
		this.BuildModel(typeof(M_ShopPreview));
		this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_ShopPreview))) as M_ShopPreview;
		this.Modeler.Controler = this;
		
		this.BuildView("V_ShopPreview");
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_ShopPreview))) as V_ShopPreview;
		this.Modeler.Viewer = this.Viewer;
		
		this.Modeler.init();
	}
	public override void Destroy()
	{
		this.Modeler.Destroy();
		base.Destroy();
	}
}
