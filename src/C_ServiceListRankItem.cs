/*
 * Builds one ranking row around an already instantiated view object instead of loading a prefab:
 * the model object is parented under _parent, the given GameObject becomes the view, and init then
 * registers the row's handler and head button.
 */
using UnityEngine;

public class C_ServiceListRankItem : ControlBase
{
	public V_ServiceListRankItem Viewer;
	public M_ServiceListRankItem Modeler;
	
	public void Build(GameObject _viewer,Transform _parent) 
	{
		this.name = "ServiceListRankItem";
		
		GameObject model_go = this.BuildModel(typeof(M_ServiceListRankItem));
		model_go.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_ServiceListRankItem)) as M_ServiceListRankItem;
		Modeler.Controler = this;
		
		this.ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_ServiceListRankItem)) as V_ServiceListRankItem;
		Modeler.Viewer = Viewer;
		
		Modeler.init(); 
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
