using UnityEngine;

/// <summary>
/// Hunter soul screen; callers open it on its fight soul tab.
/// </summary>
public class M_HunterSoul : ModelBase
{
	public C_HunterSoul Controler;
	public bool FightSoulTab;

	public void on_ChooseFightSoul_click(EventData e)
	{
		FightSoulTab = true;
	}
}
