/*
 * Fills one icon slot from a reward string and opens a detail window when it is clicked. Each
 * setRewardInfo variant fetches reward data from StringUtil.getRewardInfo, swaps gender-specific
 * fashion text when needed, then calls setUIInfo. setUIInfo picks background, atlas and tag, and
 * records type, itemType, id and iconInfo. on_click reads those recorded fields to choose which
 * control to add through MVCManagerInc, so a setter must run before a click gives a meaningful
 * window.
 */
using UnityEngine;

using SimpleJSON;

public class M_CommonIcon:ModelBase
{
	public V_CommonIcon Viewer;
	public C_CommonIcon Controler;
	
	public string name;
	public int star;
	public int color;
	
	/// <summary>
	/// The mInfo node from the last setUIInfo; the fallback prop-tips window shows it.
	/// </summary>
	private JSONNode iconInfo;
	private int iconType;
	private int Iconcategory;
	
	/// <summary>
	/// Passed on to the drop-hint window opened for type 3 with itemType 5.
	/// </summary>
	public bool isNeedShowPeopleInfo=true;

	/// <summary>
	/// First the second '|' part of the reward string, then replaced by mInfo's "id" when setUIInfo
	/// receives an mInfo that has a "type".
	/// </summary>
	private string id;
	
	/// <summary>
	/// The first '|' part of the reward string; it selects the display branch in setUIInfo and the
	/// window in on_click.
	/// </summary>
	public int type=0;
	/// <summary>
	/// Taken from mInfo's "type"; it stays 0, or keeps its last value, when mInfo has no type.
	/// </summary>
	private int itemType=0;
	
		
	public void init()
	{
		// IconBtn may be unset; the icon then gets no click handler.
		if(Viewer.IconBtn!=null)
		{			
			Viewer.IconBtn.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,null)));
		}
	}
	
	public void Destroy()
	{
		
	}
	
	public void on_click ()
	{
		// Branches are tested in order, so type 4 wins over everything, and itemType 7, 1 or 11
		// wins over type 5 or 1. Type 1 returns only when no itemType branch matched, and anything
		// unmatched falls back to prop tips.
		if(type==4)//武将
		{
			C_HeroInfo _script=new C_HeroInfo();
			_root.MVCManagerInc.add_control("C_HeroInfo",_script);
			Hero _hero = _root.heroService.LoadSampleById(id);
			_script.Modeler.SetInfo(_hero,3);
		}
		else if(itemType==7)//碎片
		{
			if(type==3)//包包武将碎片
			{
				Goods _good=_root.BagDataInc.LoadSampleById(id);	
				C_HeroPointDrop _script=new C_HeroPointDrop();
				_root.MVCManagerInc.add_control("C_HeroPointDrop",_script);
				_script.Modeler.setInfo(_good);
			}
			else
			{
				C_HeroInfo _script=new C_HeroInfo();
				_root.MVCManagerInc.add_control("C_HeroInfo",_script);
				// Finds the hero a fragment combines into through a bound parameter. If several
				// rows match, the last wins; if none match, an empty id is passed on.
				string _tsql="SELECT * FROM sg_item WHERE id = ?";
				SQLiteQuery _query=new SQLiteQuery(_root.ConnDBInc.DB,_tsql);
				_query.Bind(id);
				string combine_id = string.Empty;
				while(_query.Step())
				{
					combine_id=_query.GetString("combine_id");
				}
				_query.Release();
				Hero _hero = _root.heroService.LoadSampleById(combine_id);
				_script.Modeler.SetInfo(_hero,3);
			}
		}
		else if(itemType==1)//装备
		{
			Goods _good=_root.BagDataInc.LoadSampleById(id); 
			// A positive suit id picks the suit window; both windows are added under the
			// "C_EquipInfo" key.
			if(0<_good.getSuit_id()){			
				C_SuitEquipInfo _script=new C_SuitEquipInfo();
				_root.MVCManagerInc.add_control("C_EquipInfo",_script);
				_script.Modeler.SetInfo(_good,6);
			}else{
				C_EquipInfo _script=new C_EquipInfo();
				_root.MVCManagerInc.add_control("C_EquipInfo",_script);
				_script.Modeler.SetInfo(_good,6);	
			}
		}
		else if(itemType==11)//藏宝图
		{
			Goods _good=_root.BagDataInc.LoadSampleById(id);
			C_TreasureInfo _script=new C_TreasureInfo();
			_root.MVCManagerInc.add_control("C_TreasureInfo",_script);
			_script.Modeler.setInfo(_good,-1);
		}
		else if(type==5) //宠宠信息
		{
			C_PetDetailInfo _script = new C_PetDetailInfo();
			_root.MVCManagerInc.add_control("C_PetDetailInfo",_script);
			// id must be numeric here, or int.Parse throws.
			_script.Modeler.setLookPetInfo(int.Parse(id));
		}
		else if(type==1)
		{
			return;
		}	
		else if(type==3&&itemType==5)//掉落提示
		{
			Goods _item=_root.BagDataInc.LoadSampleById(id);
			C_PointDrop _script=new C_PointDrop();
			_root.MVCManagerInc.add_control("C_PointDrop",_script);
			_script.Modeler.set_drop_ids(_item,_root.CopyListInfo);
			_script.Modeler.setIsNeedPeopleInfo(isNeedShowPeopleInfo);
		}
		else
		{
			C_PropItemTips _script=new C_PropItemTips();
			_root.MVCManagerInc.add_control( "C_PropItemTips" ,_script);
			_script.Modeler.setInfo(iconInfo);
		}
	}
	
	public void setUIInfo(int type,int color,string icon,string iconbg,int stars,string name,string count,JSONNode mInfo=null)
	{
		// mInfo is adopted only when it has a "type"; otherwise iconInfo, itemType and id keep
		// their previous values.
		if(mInfo!=null&&mInfo["type"]!=null)
		{
			iconInfo=mInfo;
			itemType=int.Parse(mInfo["type"]);
			id=mInfo["id"];
		}
		this.type=type;
		// The background follows color; the currency branch below overrides it with "props_6".
		Viewer.IconBg.spriteName=HeroUtil.getIconBgByStar(color);
		Viewer.Icon.spriteName=icon;
		Viewer.Name.text=name;
		Viewer.Nums.text=count;	
		// The suit effect and tag are hidden first, so a reused icon shows them only if the branch
		// below turns them back on.
		Viewer.SuitEffect.SetActive(false);
		Viewer.Tag.gameObject.SetActive(false);

		this.name=name;
		star=stars;
		this.color=color;
		switch(type)
		{
			case 1://货币
				Viewer.IconBg.spriteName="props_6";
				Viewer.Icon.atlas=Viewer.Atlas[0];
				break;
			case 3://物品
				// Writes the count back into mInfo, so type 3 needs a non-null mInfo; type 4
				// likewise reads heromark from it.
				mInfo["count"]=count;
				// Atlas index by kind: 0 for currency, pets and other items, 1 for heroes and
				// fragments, 2 for item types 1, 5 and 14, 3 for 12 and 4 for 13.
				if(itemType==1||itemType==5||itemType==14)//装备
				{
					Viewer.Icon.atlas=Viewer.Atlas[2];
					if(mInfo["suit_id"].AsInt>0){
						Viewer.SuitEffect.SetActive(true);
					}
				}
				else if(itemType==7)//武将碎片
				{
					Viewer.Icon.atlas=Viewer.Atlas[1];
					// Fragments always get the tag for heromark 0.
					Viewer.Tag.spriteName=StringUtil.getTagNameByHeromark(0);
					Viewer.Tag.gameObject.SetActive(true);
				}
				else if(itemType==12)//元宵的材料灯笼
				{
					Viewer.Icon.atlas=Viewer.Atlas[3];
				}
				else if(itemType==13)
				{
					Viewer.Icon.atlas=Viewer.Atlas[4];
				}
				else
				{
					Viewer.Icon.atlas=Viewer.Atlas[0];
				}
				break;
			case 4://武将
				Viewer.Icon.atlas=Viewer.Atlas[1];
				int heromark=mInfo["heromark"].AsInt;
				// A heromark of 0 or less leaves the tag hidden.
				if(heromark>0)
				{
					Viewer.Tag.spriteName=StringUtil.getTagNameByHeromark(heromark);
					Viewer.Tag.gameObject.SetActive(true);
				}
				break;
			case 5://宠宠图片
				Viewer.Icon.atlas=Viewer.Atlas[0];
				break;
		}
	}
	
	public void ChangeNum(string num)
	{
		Viewer.Nums.text=num;
	}
	
	public void setRewardInfo(string reward)
	{
		JSONNode result=StringUtil.getRewardInfo(_root,reward);
		// Only this variant checks result and mInfo before testing for a fashion item, meaning
		// mInfo type 14 with reward type 3.
		if((result!=null)&&(result["mInfo"]!=null)&&(result["mInfo"].Count>0)&&((result["mInfo"]["type"].AsInt)==14)&&(result["type"].AsInt==3))
		{
			result=setFashionDressIcon(result);
		}
		// For "3|1001|5" type becomes 3 and id "1001"; a string with fewer than two parts throws.
		string[] _vec=reward.Split('|');
		id=_vec[1];
		type=int.Parse(_vec[0]);
		setUIInfo(type, result["color"].AsInt,result["icon"].Value, result["iconbg"].Value, result["stars"].AsInt, result["name"].Value,result["count"],result["mInfo"]);
	}
	
	/// <summary>
	/// Same fill as setRewardInfo, without the null checks, then hides the background and the name.
	/// </summary>
	public void setRewardInfoWithoutBgAndName(string reward)
	{
		JSONNode result=StringUtil.getRewardInfo(_root,reward);
		if(((result["mInfo"]["type"].AsInt)==14)&&(result["type"].AsInt==3))
		{
			result=setFashionDressIcon(result);
		}
		string[] _vec=reward.Split('|');
		id=_vec[1];
		type=int.Parse(_vec[0]);
		setUIInfo(type, result["color"].AsInt,result["icon"].Value, result["iconbg"].Value, result["stars"].AsInt, result["name"].Value,result["count"],result["mInfo"]);
		Viewer.Bg.gameObject.SetActive(false);
		Viewer.Name.gameObject.SetActive(false);
	}
	
	public void setNameColor()
	{
		Viewer.Name.color=HeroUtil.getTextColorBgStar2(color);
	}
	
	public void setIconBg2()
	{
		if(Viewer.IconBg2!=null)
		{
			Viewer.IconBg2.spriteName=HeroUtil.getIconBgByStar2(color);
		}
	}
	
	/// <summary>
	/// Same fill as setRewardInfo, then hides background and count and restyles the name as white,
	/// outlined text of size 21.
	/// </summary>
	public void setRewardInfoWithoutBgAndCount(string reward)
	{
		JSONNode result=StringUtil.getRewardInfo(_root,reward);
		if(((result["mInfo"]["type"].AsInt)==14)&&(result["type"].AsInt==3)){
				result=setFashionDressIcon(result);
		}
		string[] _vec=reward.Split('|');
		id=_vec[1];
		type=int.Parse(_vec[0]);
		setUIInfo(type, result["color"].AsInt,result["icon"].Value, result["iconbg"].Value, result["stars"].AsInt, result["name"].Value,result["count"],result["mInfo"]);
		
		Viewer.Bg.gameObject.SetActive(false);
		Viewer.Nums.gameObject.SetActive(false);
		Viewer.Name.color=new Color(1,1,1);
		Viewer.Name.effectStyle=UILabel.Effect.Outline;
		Viewer.Name.fontSize=21;
		Viewer.Name.height=21;
	}		
	
	/// <summary>
	/// Rewrites icon, name, intro and icon2 with the entry for the user's gender, copies name and
	/// icon into mInfo name and icon1, and returns the same node it changed.
	/// </summary>
	private JSONNode setFashionDressIcon(JSONNode result)
	{
		int _gender = _root.UserInfo["gender"].AsInt;
		string _val = this.splitFashionJson(result["icon"].Value,_gender);
		string _val2 = this.splitFashionJson(result["name"].Value,_gender);
		string _val3 = this.splitFashionJson(result["mInfo"]["intro"].Value,_gender);
		string icon2 = this.splitFashionJson(result["mInfo"]["icon2"].Value,_gender);
		result["icon"].Value= _val;
		result["name"].Value=_val2;
		result["mInfo"]["name"].Value=_val2;
		result["mInfo"]["intro"].Value=_val3;
		result["mInfo"]["icon1"].Value=_val;
		result["mInfo"]["icon2"].Value=icon2;
		return result;
	}
	
	/// <summary>
	/// Gender 0 selects the second comma piece and any other value the first; the text after its
	/// first '|' is returned. For "a|x,b|y" with gender 0 this gives "b|y" and then "y".
	/// </summary>
	private string splitFashionJson(string oldStr,int gender)
	{
		if(gender==0)
		{
			gender=1;
		}
		else
		{
			gender=0;
		}
		string tempStr=oldStr.Split(',')[gender];
		string result=tempStr.Split('|')[1];
		return result;
	}
	
	/// <summary>
	/// Unlike init, this reads IconBtn without a null check; only the collider is guarded.
	/// </summary>
	public void SetClickEnable(bool enable)
	{
		if(Viewer.IconBtn.GetComponent<BoxCollider>()!=null)
		{
			Viewer.IconBtn.GetComponent<BoxCollider>().enabled=enable;
		}
	}
}
