/*
 * Assembles the select-good panel: the model component is created and linked back to this
 * controller, then the view prefab V_SelectGoodPanel is loaded and its component handed to the
 * model, and init runs last because it wires the view's buttons.
 */
using UnityEngine;

public class C_SelectGoodPanel : ControlBase {

	public M_SelectGoodPanel Modeler;
    public V_SelectGoodPanel Viewer;
	public override void Build ()
	{
		name = "SelectGoodPanel";
		
		buildModel();
		buildView();
		
		Modeler.init();
	}

	private void buildModel()
	{
		BuildModel(typeof (M_SelectGoodPanel));
		Modeler = ModelerGameObj.GetComponent(typeof(M_SelectGoodPanel)) as M_SelectGoodPanel;
		Modeler.Controler = this;
	}


	private void buildView()
	{
		BuildView("V_SelectGoodPanel");
		Viewer = ViewerGameObj.GetComponent(typeof(V_SelectGoodPanel)) as V_SelectGoodPanel;
		Modeler.Viewer = Viewer;
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
