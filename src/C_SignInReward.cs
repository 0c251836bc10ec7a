/// <summary>
/// Builds the sign-in reward screen: it makes the model, loads V_SignInReward, links the model to
/// the controller and the view, then starts the model.
/// </summary>
public class C_SignInReward : ControlBase
{
	public V_SignInReward Viewer = null;
	public M_SignInReward Modeler = null;

	public C_SignInReward()
	{
	}

	public override void Build ()
	{
		this.name = "SignInReward";
		
		BuildModel(typeof(M_SignInReward));
		Modeler = this.ModelerGameObj.GetComponent (typeof(M_SignInReward)) as M_SignInReward;
		Modeler.Controler = this;
		
		BuildView("V_SignInReward");		
		Viewer = (this.ViewerGameObj.GetComponent (typeof(V_SignInReward)) as V_SignInReward);
		Modeler.Viewer = this.Viewer;

		// M_SignInReward.init sends its first request, and that reply fills Viewer.Grid, so Viewer
		// must be set before this call.
		Modeler.init ();
	}

	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
