/*
 * Builds the treasure detail screen in two helper steps, model first so the view step can hand it
 * the viewer, then calls init. AtlasItem opens it through add_control and then calls setInfo on
 * Modeler.
 */
using UnityEngine;

public class C_TreasureInfo : ControlBase 
{
	public M_TreasureInfo	Modeler;
	public V_TreasureInfo	Viewer;

	public override void Build ()
	{
		name = "TreasureInfo";
		buildModel ();
		buildView ();
		Modeler.init();
	}

	private void buildModel()
	{
		BuildModel (typeof(M_TreasureInfo));
		this.Modeler = this.ModelerGameObj.GetComponent (typeof(M_TreasureInfo)) as M_TreasureInfo;
		Modeler.Controler = this;
	}

	private void buildView()
	{
		BuildView ("V_TreasureInfo");
		this.Viewer = this.ViewerGameObj.GetComponent (typeof(V_TreasureInfo)) as V_TreasureInfo;
		Modeler.Viewer = Viewer;
	}

	public override void Destroy ()
	{
		Modeler.Destroy ();
		
		base.Destroy ();
	}

}
