using UnityEngine;

/// <summary>
/// Controller for the lucky turn; the first commit holds only its name.
/// </summary>
public class C_LuckyTurn : ControlBase {

	public override void Build()
	{
		name = "LuckyTurn";
		BuildView("V_LuckyTurn");
	}
}
