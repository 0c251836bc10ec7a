/// <summary>
/// Same build sequence as the sibling controllers: model first with its controller link, then the
/// named view assigned to the model, then init, which needs both; Destroy calls the model's Destroy
/// before the base Destroy.
/// </summary>
public class C_LimitTuanGou_RewardCenter : ControlBase
{
	public M_LimitTuanGou_RewardCenter Modeler;
	public V_LimitTuanGou_RewardCenter Viewer;

	public C_LimitTuanGou_RewardCenter ()
	{
	}

	public override void Build ()
	{
		name = "LimitTuanGou_RewardCenter";
		buildModel ();
		buildView ();
		Modeler.init ();
	}

	private void buildModel ()
	{
		BuildModel (typeof(M_LimitTuanGou_RewardCenter));
		Modeler = ModelerGameObj.GetComponent (typeof(M_LimitTuanGou_RewardCenter)) as M_LimitTuanGou_RewardCenter;
		Modeler.Controler = this;
	}

	private void buildView ()
	{
		BuildView ("V_LimitTuanGou_RewardCenter");
		Viewer = ViewerGameObj.GetComponent (typeof(V_LimitTuanGou_RewardCenter)) as V_LimitTuanGou_RewardCenter;
		Modeler.Viewer = Viewer;
	}

	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
}
