/*
 * Binds a gift row that the caller has already instantiated. The M_ShopGift model object is
 * parented under _parent, the passed _viewer becomes the view, and init runs once both are linked.
 */
using UnityEngine;

public class C_ShopGift :ControlBase
{
	public V_ShopGift Viewer;
	public M_ShopGift Modeler;
	public C_ShopGift()
	{
	}
	public void Build(GameObject _viewer,Transform _parent)
	{
		this.name = "ShopGift";
		GameObject go = this.BuildModel(typeof(M_ShopGift));
		go.transform.parent = _parent;
		this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_ShopGift))) as M_ShopGift;
		this.Modeler.Controler = this;
		
		this.ViewerGameObj = _viewer ;
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_ShopGift))) as V_ShopGift;
		this.Modeler.Viewer = this.Viewer;
		
		this.Modeler.init();
	}
}
