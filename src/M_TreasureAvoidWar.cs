using UnityEngine;

/// <summary>
/// Truce popup. Taking a truce (card or gold) needs a request whose code no line of the game
/// names, so only closing is wired.
/// </summary>
public class M_TreasureAvoidWar : ModelBase
{
	public V_TreasureAvoidWar Viewer;
	public C_TreasureAvoidWar Controler;

	public void init ()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_CloseBtn_click",new EventData(this,null)));
	}

	public void on_CloseBtn_click (EventData e)
	{
		Viewer.gameObject.SetActive(false);
	}
}
