/// <summary>
/// Builds the hero point drop screen in two private steps, model first and view second, then starts
/// the model. Destroy releases the model before the base cleanup.
/// </summary>
public class C_HeroPointDrop : ControlBase {
	
	public V_HeroPointDrop Viewer;
	public M_HeroPointDrop Modeler;
	
	public C_HeroPointDrop () {
		
	}
	
	public override void Build() {
		this.name = "HeroPointDrop";
		
		// This order is required: buildView writes Viewer into Modeler, which buildModel creates,
		// so swapping the two calls would dereference a null Modeler.
		this.buildModel ();
		this.buildView ();

		Modeler.init ();
	}

	private void buildModel () {
		this.BuildModel(typeof(M_HeroPointDrop));
		Modeler = this.ModelerGameObj.GetComponent( typeof(M_HeroPointDrop) ) as M_HeroPointDrop;
		Modeler.Controler = this;
	}

	private void buildView () {
		this.BuildView("V_HeroPointDrop");		
		Viewer = (this.ViewerGameObj.GetComponent( typeof(V_HeroPointDrop) ) as V_HeroPointDrop);
		Modeler.Viewer = this.Viewer;
	}
	
	public override void Destroy () {
		Modeler.Destroy ();
		base.Destroy ();
	}
	
}
