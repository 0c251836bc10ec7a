/// <summary>
/// Creates the M_StrengthChoose model and the V_StrengthChoose view, links both to the model and
/// runs init. Destroy releases the model before the base cleanup.
/// </summary>
public class C_StrengthChoose : ControlBase {
	
	public M_StrengthChoose Modeler;
	public V_StrengthChoose Viewer;
	public C_StrengthChoose () {
		
	}
	
	public override void Build() {
		this.name = "strengthChoose";
		
		this.BuildModel(typeof(M_StrengthChoose));
		Modeler = this.ModelerGameObj.GetComponent<M_StrengthChoose>();
		Modeler.Controler = this;
		
		this.BuildView("V_StrengthChoose");		
		Viewer = this.ViewerGameObj.GetComponent<V_StrengthChoose> ();
		Modeler.Viewer = this.Viewer;
			
		// init runs only after both references are set.
		Modeler.init ();
	}
	
	public override void Destroy () {
		Modeler.Destroy ();
		base.Destroy ();
	}
	
}
