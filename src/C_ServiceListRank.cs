/*
 * Builds the ranking screen by creating the model, loading the V_ServiceListRank view and linking
 * the two before init sends the ranking request; Destroy lets the model unregister its handler and
 * clear its rows before the base teardown.
 */
using UnityEngine;

public class C_ServiceListRank : ControlBase
{
	public V_ServiceListRank Viewer;
	public M_ServiceListRank Modeler;

	public override void Build()
	{
		name = "ServiceListRank" ;

		GameObject model_go = this.BuildModel(typeof(M_ServiceListRank));
		this.Modeler = ModelerGameObj.GetComponent(typeof(M_ServiceListRank)) as M_ServiceListRank;
		this.Modeler.Controler = this;

		string path = "V_ServiceListRank";
		this.BuildView(path);
		this.Viewer = ViewerGameObj.GetComponent(typeof(V_ServiceListRank)) as V_ServiceListRank;
		this.Modeler.Viewer = this.Viewer;

		this.Modeler.init();
	}

	public override void Destroy()
	{
		this.Modeler.Destroy();
		base.Destroy();
	}
}
