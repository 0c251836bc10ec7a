/*
 * Builds the treasure refining screen: model, then view, with the view linked into the model
 * before init is called. Destroy runs the model's cleanup before the base teardown.
 */
using UnityEngine;

public class C_TreasureRefining : ControlBase 
{
	public V_TreasureRefining			Viewer;
	public M_TreasureRefining			Modeler;

	public override void Build()
	{
		name = "C_TreasureRefining";
		this.BuildModel(typeof(M_TreasureRefining));
		this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_TreasureRefining)) as M_TreasureRefining;
		this.Modeler.Controler = this;

		this.BuildView("V_TreasureRefining");
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_TreasureRefining)) as V_TreasureRefining;
		this.Modeler.Viewer = this.Viewer;

		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		
		base.Destroy();
	}
}
