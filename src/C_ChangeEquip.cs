/// <summary>
/// Creates the M_ChangeEquip model component, loads the V_ChangeEquip view, gives the model
/// references to this controller and that view, then starts it; Destroy shuts the model down before
/// the base teardown.
/// </summary>
public class C_ChangeEquip : ControlBase {
	
	public V_ChangeEquip Viewer;
	public M_ChangeEquip Modeler;
	
	public C_ChangeEquip () {
		
	}
	
	public override void Build() {
		this.name = "ChangeEquip";
		
		this.BuildModel(typeof(M_ChangeEquip));
		Modeler = this.ModelerGameObj.GetComponent( typeof(M_ChangeEquip) ) as M_ChangeEquip;
		Modeler.Controler = this;
		
		this.BuildView("V_ChangeEquip");		
		Viewer = (this.ViewerGameObj.GetComponent( typeof(V_ChangeEquip) ) as V_ChangeEquip);
		Modeler.Viewer = this.Viewer;
		
		// init runs last, so the model already holds both Controler and Viewer when it starts.
		Modeler.init ();
		
	}
	
	public override void Destroy () {
		Modeler.Destroy ();
		base.Destroy ();
	}
	
}
