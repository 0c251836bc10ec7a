/*
 * Controller for one VIP level description entry. It adopts a view object the caller has already
 * created instead of calling BuildView, and it parents the new model object under the caller's
 * transform.
 */
using UnityEngine;

public class C_VipLevelDes : ControlBase
{
	public V_VipLevelDes Viewer;
	public M_VipLevelDes Modeler;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "VipLevelDes";
		GameObject modelerGO = BuildModel(typeof(M_VipLevelDes));
		modelerGO.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_VipLevelDes)) as M_VipLevelDes;
		Modeler.Controler = this;
		
		// The passed object becomes the view, so _viewer must carry a V_VipLevelDes component or
		// Viewer ends up null.
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent( typeof(V_VipLevelDes) ) as V_VipLevelDes;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
