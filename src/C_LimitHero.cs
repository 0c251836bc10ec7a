/*
 * Builds the limit-hero model, then its view by name, and links the view and controller into the
 * model before calling init; Destroy tears down the model before the base.
 */
using UnityEngine;

public class C_LimitHero: ControlBase
{
	public V_LimitHero Viewer;
	public M_LimitHero Modeler;

	public C_LimitHero ()
	{
	}
	
	public override void Build ()
	{
		name = "LimitHero";
		GameObject modelerGameObj = BuildModel (typeof(M_LimitHero));
		Modeler = ModelerGameObj.GetComponent (typeof(M_LimitHero)) as M_LimitHero;
		Modeler.Controler = this;
		
		BuildView ("V_LimitHero");
		
		Viewer = (ViewerGameObj.GetComponent (typeof(V_LimitHero)) as V_LimitHero);
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
		
	}
		
	public override void Destroy ()
	{
		Modeler.Destroy();
		base.Destroy ();
	}
}
