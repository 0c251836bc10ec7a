/// <summary>
/// Creates the M_HeroStrength model and loads the V_HeroStrength view, fetching both components
/// with generic GetComponent. It links them to the model and starts it; Destroy releases the model
/// first.
/// </summary>
public class C_HeroStrength : ControlBase
{
	public V_HeroStrength Viewer;
	public M_HeroStrength Modeler;
	
	public C_HeroStrength(){
	}
	
	public override void Build(){
		this.name = "heroStrength";
		
		this.BuildModel(typeof(M_HeroStrength));
		Modeler = this.ModelerGameObj.GetComponent<M_HeroStrength>() as M_HeroStrength;
		Modeler.Controler = this;
		
		this.BuildView("V_HeroStrength");		
		Viewer = (this.ViewerGameObj.GetComponent<V_HeroStrength>() as V_HeroStrength);
		Modeler.Viewer = this.Viewer;
		
		// init comes after both references are set on the model.
		Modeler.init();
	}
	
	public override void Destroy(){
		Modeler.Destroy();
		base.Destroy();
	}
	
}
