/*
 * Builds the search treasure screen by creating the M_SearchTreasure model, attaching the
 * V_SearchTreasure view and linking the model to both before init runs.
 */
using UnityEngine;

public class C_SearchTreasure : ControlBase
{
    public V_SearchTreasure Viewer;
    public M_SearchTreasure Modeler;

    public C_SearchTreasure()
	{
	}
	
	public override void Build()
	{
		name="SearchTreasure";
		
        BuildModel(typeof(M_SearchTreasure));
        Modeler = ModelerGameObj.GetComponent(typeof(M_SearchTreasure)) as M_SearchTreasure;
        Modeler.Controler = this;
        
        BuildView("V_SearchTreasure");
        Viewer = ViewerGameObj.GetComponent(typeof(V_SearchTreasure)) as V_SearchTreasure;
        
        Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
