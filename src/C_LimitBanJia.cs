/*
 * Builds the M_LimitBanJia screen in two helper steps. It creates the model, then the view, and
 * only then init.
 */
using UnityEngine;

public class C_LimitBanJia : ControlBase {

	public M_LimitBanJia Modeler;
	public V_LimitBanJia Viewer;

	public override void Build() {
		name = "LimitBanJia";
		buildModel();
		buildView();
		// init comes last because the reply it requests is drawn into Modeler.Viewer, which
		// buildView sets.
		Modeler.init();
	}

	private void buildModel() {
		BuildModel(typeof(M_LimitBanJia));
		Modeler = ModelerGameObj.GetComponent(typeof(M_LimitBanJia)) as M_LimitBanJia;
		Modeler.Controler = this;
	}

	private void buildView() {
		BuildView("V_LimitBanJia");
		Viewer = ViewerGameObj.GetComponent(typeof(V_LimitBanJia)) as V_LimitBanJia;
		Modeler.Viewer = Viewer;
	}

	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
