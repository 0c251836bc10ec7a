/*
 * Wraps one atlas star row. Instead of building a view it adopts a view object made elsewhere,
 * places its model under the given parent and sets the model's Viewer before init.
 */
using UnityEngine;

public class C_AtlasItemList : ControlBase
{
	public C_AtlasItemList Viewer;
	public M_AtlasItemList Modeler;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "AtlasItemList";
		GameObject modelGameObj = this.BuildModel(typeof(M_AtlasItemList));
		modelGameObj.transform.parent = _parent;
		Modeler = this.ModelerGameObj.GetComponent(typeof(M_AtlasItemList)) as M_AtlasItemList;
		this.ViewerGameObj = _viewer;
		this.Modeler.Controler = this;
		this.Modeler.Viewer = this.ViewerGameObj.GetComponent(typeof(V_AtlasItemList)) as V_AtlasItemList;
		this.Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy ();
		
		base.Destroy();
	}

}
