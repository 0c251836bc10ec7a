using UnityEngine;

/// <summary>
/// Model of the mystical people page; the first commit holds only its name, so nothing more is wired.
/// </summary>
public class M_MysticalPeople : ModelBase {
	public V_MysticalPeople Viewer;
	public C_MysticalPeople Controler;

	public void init()
	{
	}

	public void Destroy()
	{
	}
}
