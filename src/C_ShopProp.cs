/*
 * Binds a prop row that was built elsewhere. The M_ShopProp model object goes under _parent, the
 * given _viewer is used as the view, and init is called last.
 */
using UnityEngine;

public class C_ShopProp : ControlBase 
{
	public V_ShopProp Viewer;
	public M_ShopProp Modeler;
	public C_ShopProp() 
	{
	}
	public void Build(GameObject _viewer, Transform _parent)
	{
		this.name = "ShopProp";
		
		GameObject go = this.BuildModel(typeof(M_ShopProp));
		go.transform.parent = _parent;
		this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_ShopProp))) as M_ShopProp;
		this.Modeler.Controler = this;
		
		this.ViewerGameObj = _viewer;
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_ShopProp))) as V_ShopProp;
		this.Modeler.Viewer = this.Viewer;
		
		this.Modeler.init();
	}
}
