/*
 * Builds the common tips panel's model, attaches the "V_CommonTipsPanel" view to it, then
 * initialises the model.
 */
using UnityEngine;
public class C_CommonTipsPanel : ControlBase {
	public V_CommonTipsPanel Viewer;
	public M_CommonTipsPanel Modeler;
	
	public C_CommonTipsPanel()
	{
	}
	public override void Build()
	{
		name = "CommonTipsPanel";
		BuildModel(typeof(M_CommonTipsPanel));
		Modeler = ModelerGameObj.GetComponent(typeof(M_CommonTipsPanel)) as M_CommonTipsPanel;
		// The back-reference is set before the view exists; Viewer is assigned only after
		// BuildView.
		Modeler.Controler = this;
		BuildView( "V_CommonTipsPanel" );
		Viewer = ViewerGameObj.GetComponent(typeof(V_CommonTipsPanel)) as V_CommonTipsPanel;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
