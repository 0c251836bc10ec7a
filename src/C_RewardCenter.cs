/*
 * Builds the reward center screen by creating the M_RewardCenter model, attaching the
 * V_RewardCenter view and linking the two before init; Destroy tears down the model before the
 * base.
 */
using UnityEngine;

public class C_RewardCenter : ControlBase
{
	public V_RewardCenter Viewer;
	public M_RewardCenter Modeler;

	public C_RewardCenter()
	{
	}
	
	public override void Build()
	{	
		name="RewardCenter";
		
		BuildModel( typeof(M_RewardCenter) );
		Modeler = ModelerGameObj.GetComponent(typeof(M_RewardCenter)) as M_RewardCenter;
        Modeler.Controler = this;
        
        BuildView("V_RewardCenter");
        Viewer=ViewerGameObj.GetComponent(typeof(V_RewardCenter)) as V_RewardCenter;
        
        // Viewer has to be assigned before init, because init adds click handlers to the view's
        // buttons.
        Modeler.Viewer=Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
