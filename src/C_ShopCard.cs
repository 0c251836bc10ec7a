/*
 * Builds a shop card screen: M_ShopCard first, then the V_ShopCard view stored on the model, then
 * init. Destroy releases the model before the base control.
 */
using UnityEngine;

public class C_ShopCard : ControlBase
{
	public V_ShopCard Viewer;
	public M_ShopCard Modeler;
	public C_ShopCard() 
	{
	}
	public override void Build()
	{
		this.name = "ShopCard";
		this.BuildModel(typeof(M_ShopCard));
		this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_ShopCard))) as M_ShopCard;
		this.Modeler.Controler = this;
		
		this.BuildView("V_ShopCard");
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_ShopCard))) as V_ShopCard;
		this.Modeler.Viewer = this.Viewer;
		
		this.Modeler.init();
	}
	
	public override void Destroy ()
	{
		this.Modeler.Destroy();
		base.Destroy();
	}
}
