/// <summary>
/// Creates and links the M_HeroInfo model and the V_HeroInfo view, then runs init. Destroy shuts
/// the model down before the base ControlBase cleanup.
/// </summary>
public class C_HeroInfo : ControlBase {
	
	public V_HeroInfo Viewer;
	public M_HeroInfo Modeler;
	
	public C_HeroInfo () {
		
	}
	
	public override void Build() {
		this.name = "HeroInfo";
		
		this.BuildModel(typeof(M_HeroInfo));
		Modeler = this.ModelerGameObj.GetComponent( typeof(M_HeroInfo) ) as M_HeroInfo;
		Modeler.Controler = this;
		
		this.BuildView("V_HeroInfo");		
		Viewer = (this.ViewerGameObj.GetComponent( typeof(V_HeroInfo) ) as V_HeroInfo);
		Modeler.Viewer = this.Viewer;
		
		// init runs last because the model needs both references set first.
		Modeler.init ();
		
	}
	
	public override void Destroy () {
		Modeler.Destroy ();
		base.Destroy ();
	}
	
}
