/*
 * Builds the treasure panel by creating the model, then the view, linking them and initializing
 * the model. Showing and hiding move the view sideways rather than deactivating it.
 */
using UnityEngine;

public class C_Treasure :ControlBase  {
	
	
	public V_Treasure Viewer;
	public M_Treasure Modeler;
	
	public C_Treasure():base()
	{
	}
	
	public override void Build()
	{
		name = "Treasure";
		BuildModel(typeof(M_Treasure));
		Modeler = ModelerGameObj.GetComponent (typeof(M_Treasure)) as M_Treasure;
		Modeler.Controler = this;
		
		BuildView("V_Treasure");
		Viewer = ViewerGameObj.GetComponent (typeof(V_Treasure)) as V_Treasure;
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	public override void show()
	{
		// Both show and hide do nothing until a view object exists.
		if (ViewerGameObj != null) 
		{
			Vector3 v = ViewerGameObj.transform.localPosition;
			v.x = 0;
			ViewerGameObj.transform.localPosition = v;
		}
	}

	public override void hide ()
	{
		if (ViewerGameObj != null) 
		{
			Vector3 v = ViewerGameObj.transform.localPosition;
			// Hiding shifts the view to local x = 10000 while it stays active, and show puts it
			// back at x = 0. Neither method changes y or z.
			v.x = 10000;
			ViewerGameObj.transform.localPosition = v;
		}
	}
	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
