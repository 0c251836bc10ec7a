/*
 * Creates the advice group model, loads the V_AdviceGroup view and links model, view and
 * controller to each other. init comes last because it reads Viewer at once.
 */
using UnityEngine;

public class C_AdviceGroup : ControlBase
{
	public C_AdviceGroup()
	{
	}

	public override void Build()
	{
		this.name = "AdviceGroup";
		base.BuildModel(typeof(M_AdviceGroup));
		this.Modeler = (base.ModelerGameObj.GetComponent(typeof(M_AdviceGroup)) as M_AdviceGroup);
		this.Modeler.Controler = this;
		base.BuildView("V_AdviceGroup");
		this.Viewer = (base.ViewerGameObj.GetComponent(typeof(V_AdviceGroup)) as V_AdviceGroup);
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();
	}

	/// <summary>
	/// The model removes its Php_18_21 subscription before the base class cleans up.
	/// </summary>
	public override void Destroy()
	{
		this.Modeler.Destroy();
		base.Destroy();
	}

	public V_AdviceGroup Viewer;

	public M_AdviceGroup Modeler;
}
