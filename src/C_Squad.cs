/*
 * Drives two squad screens from one controller. Build shows the player's own squad through
 * M_Squad. BuildViewOtherSquad shows another player's squad through M_ViewOtherSquad. Both paths
 * write the same ViewerGameObj, ModelerGameObj and Viewer fields, so the screen built last owns
 * them. Each path has its own teardown: Destroy for the own squad and DestroyViewOtherSquad for
 * the other.
 */
using System;

public class C_Squad : ControlBase {
	
	public V_Squad Viewer;
	public M_Squad Modeler;
	public M_ViewOtherSquad ViewOtherModeler;
	public C_Squad () {
		
	}
	
	public override void Build() {
		this.name = "C_Squad";
		
		this.BuildModel(typeof(M_Squad));
		Modeler = this.ModelerGameObj.GetComponent( typeof(M_Squad) ) as M_Squad;
		Modeler.Controler = this;
		
		this.BuildView("V_Squad");		
		Viewer = (this.ViewerGameObj.GetComponent( typeof(V_Squad) ) as V_Squad);
		Modeler.Viewer = this.Viewer;
		
		Modeler.init ();
	}
	
	//查看其他玩家阵容
	public void BuildViewOtherSquad() {
		// Overwrites the controller name set by Build when this path is used.
		this.name = "C_ViewOtherSquad";
		
		this.BuildModel(typeof(M_ViewOtherSquad));
		ViewOtherModeler = this.ModelerGameObj.GetComponent( typeof(M_ViewOtherSquad) ) as M_ViewOtherSquad;
		ViewOtherModeler.Controler = this;
		
		this.BuildView("V_ViewOtherSquad");		
		// The V_ViewOtherSquad prefab is read through its V_Squad component, so both screens share
		// one view type.
		Viewer = (this.ViewerGameObj.GetComponent( typeof(V_Squad) ) as V_Squad);
		ViewOtherModeler.Viewer = this.Viewer;
		
		ViewOtherModeler.init ();
	}
	
	/// <summary>
	/// Destroys the view and model objects directly instead of calling base.Destroy.
	/// </summary>
	public void DestroyViewOtherSquad(){
		ViewOtherModeler.Destroy ();
		UnityEngine.Object.Destroy (this.ViewerGameObj.gameObject);
		UnityEngine.Object.Destroy (this.ModelerGameObj.gameObject);
	}
	
	public override void Destroy () {
		Modeler.Destroy ();
		base.Destroy ();
	}
	
	/// <summary>
	/// Does nothing when the view object is missing. When only the other-squad path was built,
	/// Modeler is null, so the view is activated without calling Show.
	/// </summary>
	public override void show ()
	{
		if(ViewerGameObj != null){
			ViewerGameObj.SetActive(true);
			if(Modeler != null){
				Modeler.Show();
			}
		}
	}
	
}
