/*
 * Manages one star row of the atlas. setInfo sizes the background, recreates an AtlasItem per hero
 * in the grid and fills the owned/total counter. setLongPressIcon toggles each cell's focus
 * background from an id list. atlasItemList holds the current cells and is emptied before each
 * rebuild.
 */
using UnityEngine;
using System.Collections.Generic;

public class M_AtlasItemList : ModelBase
{
	public V_AtlasItemList Viewer;
	public C_AtlasItemList Controler;

	private List<AtlasItem> atlasItemList;
	private int stars;

	public void init()
	{
		atlasItemList = new List<AtlasItem> ();
	}

	/// <summary>
	/// The row title comes from the first hero's colour when itemInfo is not empty.
	/// The color parameter is not used.
	/// </summary>
	public void setInfo(List<ItemInfo> itemInfo, int color, int count, int maxCount)
	{
		setSize (itemInfo.Count);
		setItemList (itemInfo);
		Viewer.CollectCount.text = count + "/";
		Viewer.CollectMax.text = maxCount + "";
		if (itemInfo.Count > 0)
		{
			Viewer.StarTypeName.text = _root.getTextColorByStars(itemInfo[0].color) + StringUtil.getCardNameByStar(itemInfo[0].color);
		}
	}

	/// <summary>
	/// 设置List大小.
	/// </summary>
	private void setSize(int itemNum)
	{
		if (itemNum == 0) 
		{
			Viewer.gameObject.SetActive (false);
		}
		else 
		{
			Viewer.gameObject.SetActive (true);
			// Rows hold five cells: 1 to 5 items keep height 190, 6 to 10 give 310, and 11 give
			// 430.
			int number = (itemNum - 1) / 5;
			Viewer.Bg.height = 190 + number*120;
		}
	}

	/// <summary>
	/// 设置List数据.
	/// </summary>
	private void setItemList(List<ItemInfo> itemInfo)
	{
		destroyItem ();
		for (int i = 0; i < itemInfo.Count; i++) 
		{
			Transform item = Instantiate(Viewer.Item) as Transform;
			item.parent = Viewer.Grid.transform;
			item.localScale = Vector3.one;
			item.localPosition = Vector3.zero;
			ItemInfo info = itemInfo[i];
			AtlasItem atlasItem = item.GetComponent<AtlasItem>();
			atlasItemList.Add(atlasItem);
			// init comes before setInfo because it caches _root and registers the cell's press
			// handlers.
			atlasItem.init ();
			atlasItem.setInfo(info);
		}	
	}
	/// <summary>
	/// 销毁已有的item.
	/// </summary>
	private void destroyItem()
	{
		if (atlasItemList != null) 
		{
			foreach(AtlasItem item in atlasItemList)
			{
				// The whole cell GameObject is removed here.
				Destroy(item.gameObject);
			}
			atlasItemList.Clear ();
		}
	}

	public void setLongPressIcon(List<string> jibanList)
	{
		foreach(AtlasItem s in atlasItemList)
		{
			// All highlights are cleared first, so cells from an earlier long press lose their
			// focus.
			s.hideFocusBg(false);
		}
		for (int j = 0; j < jibanList.Count; j++) 
		{
			for (int i = 0; i < atlasItemList.Count; i++) 
			{
				if(jibanList[j] == atlasItemList[i].id)
				{
					// Index 0 is the pressed hero and gets the red self highlight; the break stops
					// at the first matching cell for each id.
					if(j == 0)
					{
						atlasItemList[i].hideFocusBg(true,true);
					}
					else
					{
						atlasItemList[i].hideFocusBg(true);
					}

					break;
				}
			}
		}
	}

	public void Destroy()
	{
	}

}
