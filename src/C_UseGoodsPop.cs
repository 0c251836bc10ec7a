using UnityEngine;

/// <summary>
/// Builds over a view object that already exists; only the model is created, under _parent.
/// </summary>
public class C_UseGoodsPop : ControlBase
{
	public V_BuyProp Viewer;
	public M_UseGoodsPop Modeler;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "UseGoodsPop";
		GameObject _go = BuildModel(typeof(M_UseGoodsPop));
		_go.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_UseGoodsPop)) as M_UseGoodsPop;
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_BuyProp)) as V_BuyProp;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
