using UnityEngine;

/// <summary>
/// Model of the mail screen; the first commit holds only its name and the tab the arena opens it on.
/// </summary>
public class M_Mail : ModelBase {
	public C_Mail Controler;
	public int currentTab;

	public void setCurrentTab(int tab)
	{
		currentTab = tab;
	}
}
