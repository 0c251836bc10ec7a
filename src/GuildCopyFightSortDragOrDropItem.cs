/*
 * After the base drop handling, starts the sort model's number refresh as a coroutine, skipping it
 * when no model is assigned.
 */
using UnityEngine;

public class GuildCopyFightSortDragOrDropItem : UIDragDropItem
{
	public M_GuildCopyFightSort sortModel; 
	protected override void OnDragDropRelease (GameObject surface)
	{
		base.OnDragDropRelease (surface);

		if(null != sortModel)
		{
			StartCoroutine(sortModel.refreshItemSortNum());
		}
	}


}
