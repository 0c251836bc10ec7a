using UnityEngine;

/// <summary>
/// Controller for the mystical shop; the first commit holds only its name.
/// </summary>
public class C_MysticalShop : ControlBase {

	public override void Build()
	{
		name = "MysticalShop";
		BuildView("V_MysticalShop");
	}
}
