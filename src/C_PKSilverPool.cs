using UnityEngine;

/// <summary>
/// Controller for the championship silver pool; the first commit holds only its name.
/// </summary>
public class C_PKSilverPool : ControlBase {

	public override void Build()
	{
		name = "PKSilverPool";
		BuildView("V_PKSilverPool");
	}
}
