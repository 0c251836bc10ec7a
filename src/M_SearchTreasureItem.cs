/*
 * Holds the items of one star level in the treasure list and lays out its block: addItemList
 * collects ids and their reward strings, and setItemInfo then either destroys an empty block or
 * sizes its backgrounds, adds star icons and builds one C_CommonIcon per item from its reward
 * string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class M_SearchTreasureItem : ModelBase {
	
	public C_SearchTreasureItem Controler;
	public V_SearchTreasureItem Viewer;
	
	public int stars;
	public ArrayList itemList = new ArrayList();
	public List<string> rewardDataList = new List<string>();
	
	
	public M_SearchTreasureItem()
	{
	   		
	}

    public void init()
	{

	}
	
	/// <summary>
	/// 添加道具
	/// </summary>
	/// <param name="_id">Identifier.</param>
	public void addItemList(string _id,string data)
	{
		itemList.Add(_id);
		rewardDataList.Add(data);
	}
	
	
	/// <summary>
	/// 设置道具信息.
	/// </summary>
	/// <param name="stars">Stars.</param>
	public void setItemInfo(int stars)
	{
  		// Backgrounds grow by 125 per full row of four items; with 5 items itemRows is 1, so Bg1
  		// becomes 315 and Bg2 becomes 255.
  		int itemRows = this.itemList.Count/4;
  		if( itemList.Count == 0)
  		{
	  		GameObject.DestroyImmediate(this.Viewer.gameObject);
  		}
  		else
  		{
  			Viewer.Bg1.height = 190 + 125 * (itemRows);
  			Viewer.Bg2.height = 130 + 125 * (itemRows);

  			// Creates stars minus one icons, so level 1 gets none and level 7 gets six.
  			for (int i=0;i<stars-1;i++)
  			{
				Transform stars_mc = Instantiate(this.Viewer.Stars)as Transform;
				stars_mc.parent = this.Viewer.StarsGrid.transform;
				stars_mc.localScale = Vector3.one;
			}

			this.Viewer.StarsGrid.Reposition();
			
			for (int i=0;i<itemList.Count;i++)
			{
				Transform item_mc = Instantiate(this.Viewer.Item)as Transform;
				item_mc.parent = this.Viewer.ItemGrid.transform;
				item_mc.localScale = Vector3.one;

				C_CommonIcon control = new C_CommonIcon();
				control.Build(item_mc.gameObject, this.transform);

				control.Modeler.setRewardInfo(rewardDataList[i]);
			}

			this.Viewer.ItemGrid.Reposition();
  		}
  	}

	}
