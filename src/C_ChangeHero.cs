/// <summary>
/// Builds the hero-change screen: it makes the M_ChangeHero model, loads the V_ChangeHero view and
/// links both to the model, then runs init. Destroy releases the model before ControlBase cleans
/// up.
/// </summary>
public class C_ChangeHero : ControlBase {
	
	public V_ChangeHero Viewer;
	public M_ChangeHero Modeler;
	
	public C_ChangeHero () {
		
	}
	
	public override void Build() {
		this.name = "ChangeHero";
		
		this.BuildModel(typeof(M_ChangeHero));
		Modeler = this.ModelerGameObj.GetComponent( typeof(M_ChangeHero) ) as M_ChangeHero;
		Modeler.Controler = this;
		
		this.BuildView("V_ChangeHero");		
		Viewer = (this.ViewerGameObj.GetComponent( typeof(V_ChangeHero) ) as V_ChangeHero);
		Modeler.Viewer = this.Viewer;
		
		// The view is assigned before init, so the model can use it during setup.
		Modeler.init ();
		
	}
	
	public override void Destroy () {
		Modeler.Destroy ();
		base.Destroy ();
	}
	
}
