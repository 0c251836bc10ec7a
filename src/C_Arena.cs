/*
 * Creates the arena model, loads the V_Arena view and links both to this controller. Model init
 * runs only after those links exist.
 */
using UnityEngine;

public class C_Arena : ControlBase
{
	public C_Arena()
	{
	}

	public override void Build()
	{
		this.name = "Arena";
		base.BuildModel(typeof(M_Arena));
		this.Modeler = (base.ModelerGameObj.GetComponent(typeof(M_Arena)) as M_Arena);
		this.Modeler.Controler = this;
		base.BuildView("V_Arena");
		this.Viewer = (base.ViewerGameObj.GetComponent(typeof(V_Arena)) as V_Arena);
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();
	}

	/// <summary>
	/// Model cleanup runs before the base class Destroy.
	/// </summary>
	public override void Destroy()
	{
		this.Modeler.Destroy();
		base.Destroy();
	}

	public V_Arena Viewer;

	public M_Arena Modeler;
}
