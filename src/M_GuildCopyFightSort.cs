using UnityEngine;
using System.Collections;

/// <summary>
/// Fight order panel: the rows under Grid are dragged into order, and each row's SortValue is its
/// place from the top.
/// </summary>
public class M_GuildCopyFightSort : ModelBase
{
	public V_GuildCopyFightSort Viewer;
	public C_GuildCopyFightSort Controler;

	public void init()
	{
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		foreach(V_GuildCopyFightSortItem item in Viewer.Grid.GetComponentsInChildren<V_GuildCopyFightSortItem>())
		{
			if(item.DragItem != null) item.DragItem.sortModel = this;
		}
		StartCoroutine(refreshItemSortNum());
	}

	/// <summary>
	/// Waits a frame for the drop to settle, lays the grid out again and renumbers the rows.
	/// </summary>
	public IEnumerator refreshItemSortNum()
	{
		yield return null;
		Viewer.Grid.Reposition();
		Transform grid = Viewer.Grid.transform;
		int num = 1;
		for(int i = 0; i < grid.childCount; i++)
		{
			V_GuildCopyFightSortItem item = grid.GetChild(i).GetComponent<V_GuildCopyFightSortItem>();
			if(item != null && item.gameObject.activeSelf)
			{
				item.SortValue.text = num.ToString();
				num++;
			}
		}
	}

	public void on_close_click()
	{
		Viewer.gameObject.SetActive(false);
	}

	public void Destroy()
	{
	}
}
