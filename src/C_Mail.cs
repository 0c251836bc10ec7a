using UnityEngine;

/// <summary>
/// Controller for the mail screen. The model is built in the constructor because M_Arena sets the
/// tab on it before add_control runs Build.
/// </summary>
public class C_Mail : ControlBase {
	public M_Mail Modeler;

	public C_Mail()
	{
		name = "Mail";
		BuildModel(typeof(M_Mail));
		Modeler = ModelerGameObj.GetComponent(typeof(M_Mail)) as M_Mail;
		Modeler.Controler = this;
	}

	public override void Build()
	{
		BuildView("V_Mail");
	}
}
