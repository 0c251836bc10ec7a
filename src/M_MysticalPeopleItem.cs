using UnityEngine;

/// <summary>
/// Model of one mystical people row; the first commit holds no row logic.
/// </summary>
public class M_MysticalPeopleItem : ModelBase {
	public V_MysticalPeopleItem Viewer;
	public C_MysticalPeopleItem Controler;

	public void init()
	{
	}
}
