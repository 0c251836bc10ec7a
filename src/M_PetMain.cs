using UnityEngine;

/// <summary>
/// Pet screen; the bag-full tip opens it on its pet bag tab.
/// </summary>
public class M_PetMain : ModelBase
{
	public C_PetMain Controler;
	public bool PetBagTab;

	public void on_PetBagBtn_click(EventData e)
	{
		PetBagTab = true;
	}
}
