/*
 * Model for one VIP level description row: setInfo writes the intro text and shows level i with
 * one small sprite, or with two sprites when i is 10 or more.
 */
using UnityEngine;

public class M_VipLevelDes : ModelBase
{
	public V_VipLevelDes Viewer;
	public C_VipLevelDes Controler;

	public void init()
	{

	}
	
	public void Destroy()
	{

	}
	
	public void setInfo(SimpleJSON.JSONNode info, int i)
	{
		Viewer.LevelDes.text = (string)info["intro"];
		
		//设置图标
		if(i < 10)
		{
			Viewer.VipLevel.spriteName = StringUtil.getVipSmallSpriteNameByVipLevel(i);
			Viewer.VipLevel1.gameObject.SetActive(false);
		}
		else
		{
			// For i of 10 or more, the first sprite uses level 1 and the second uses i-10; for
			// example, 12 gives 1 and 2.
			Viewer.VipLevel.spriteName = StringUtil.getVipSmallSpriteNameByVipLevel(1);
			Viewer.VipLevel1.spriteName = StringUtil.getVipSmallSpriteNameByVipLevel(i-10);
			Viewer.VipLevel1.gameObject.SetActive(true);
		}
	}
}
