/*
 * Builds the hero advancement (forward level) screen. initView reads the hero's current stats,
 * works out the next forward stage's hero record and requirements, and fills both halves of the
 * comparison plus the material slots. on_forward_click checks the strength level and the forward
 * limit, then sends a "18-2" request. The reply arrives in Php_18_2, which refreshes shared data,
 * rebuilds the view for the reloaded hero and shows the success panel. init must run once to wire
 * the buttons and the reply listener, Destroy removes that listener and releases the screen's
 * textures, and markTag decides where on_return_click goes back to.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;


public class M_GeneralsAdvanced : ModelBase
{
	public V_GeneralsAdvanced Viewer;
	public C_GeneralsAdvanced Controller;
	
	/// <summary>
	/// Set once an advance succeeds; on_return_click uses it to refresh the squad model instead of
	/// adding the squad control again.
	/// </summary>
	private bool hasAdvanced=false;
	private Hero heroInfo;
	/// <summary>
	/// Return target code: 1 goes back to the squad screen, while 2 and any other value go back to
	/// the generals list.
	/// </summary>
	private int markTag;
	/// <summary>
	/// Highest forward level allowed, read from the module info. At or past it the screen shows the
	/// top marker and no request is sent.
	/// </summary>
	private int forwardLevelLimit;
	/// <summary>
	/// Strength level the hero needs for the next step, taken from column "C" of the forward data
	/// row.
	/// </summary>
	private int nextNeedLv;
	private int currentLv;
	private bool isLead;
	/// <summary>
	/// Mixed list that holds Goods entries for items, then Hero entries for cards, in the same
	/// order as the visible slots, so a slot index picks its entry.
	/// </summary>
	private System.Collections.ArrayList m_forwardGoodList;//进化需要的道具
	/// <summary>
	/// Only item slots add here, so its indexes match m_forwardGoodList for the item entries, which
	/// come first.
	/// </summary>
	private List<int> needNums;//拥有的进化需要的道具的数量

    private bool animationOn = false;//动画播放中，不允许任何操作

	public M_GeneralsAdvanced()
	{
		
	}

	/// <summary>
	/// Must be called once before use; it registers the "Php_18_2" reply listener and the button
	/// handlers.
	/// </summary>
	public void init()
	{
		AddEventListener();
	}

	/// <summary>
	/// Runs on first open and again after each successful advance. It resets hasAdvanced, which is
	/// why Php_18_2 sets the flag after calling this.
	/// </summary>
	public void initView(Hero hero,int _markTag)
	{
		refreshPurse();
		hasAdvanced=false;
		heroInfo=hero;
		markTag=_markTag;
		SceneConfig _config=SceneConfig.instance();
		
		List<Hero> posiHeros = _root.heroService.getAllHerosPositionGreaterThanZero();
		
		//base info
		Viewer.Icon[0].mainTexture = _config.LoadTexture ("DialogHead/"+heroInfo.getQuanjiangpic2(), "GeneralsAdvanced") as Texture;
		Viewer.Icon[0].MakePixelPerfect();
		Viewer.Name[0].text = _root.getTextColorByStars(heroInfo.getColor())+heroInfo.getName();
		Viewer.ForwardLevel[0].text = "+"+heroInfo.getForwardlevel();
		
		forwardLevelLimit = _root.RedModeulesInfo["forwardlimit"].AsInt;
		//进阶等级
		string[] _nextLevelArr =heroInfo.getForwardstep().Split(","[0]);
		int nextLevel=heroInfo.getForwardlevel();
		// When the forward level equals the number of steps, the hero is on the last step, so the
		// last entry is used. For example, with 3 steps and level 3 the index becomes 2 and stays
		// inside the array.
		if(_nextLevelArr.Length == nextLevel)
		{
			nextLevel = nextLevel - 1;
		}
		// Each step entry holds its id after "|", and that id keys the "sg_hero_forward" table.
		string forward_level_id = _nextLevelArr[nextLevel].Split("|"[0])[1];
		JSONNode smapleForwardData = _root.getData("sg_hero_forward",forward_level_id);
		nextNeedLv = smapleForwardData["C"].AsInt;
		currentLv = heroInfo.getStrengthlevel();
		Viewer.Level[0].text = currentLv + " / " +  nextNeedLv;
		// Red marks a strength level still below the requirement; on_forward_click applies the
		// same check before sending.
		if (currentLv < nextNeedLv)
		{
			Viewer.Level[0].color = Color.red;
		}
		// Position 0 marks the lead hero, which changes the base stat formulas and the limit check
		// below.
		isLead = heroInfo.getPosition()==0;
		//定位
		Viewer.QuatityLevel[0].text =heroInfo.getQuality().ToString();
		
		Viewer.NationIcons[0].spriteName =HeroUtil.getNationSpriteName(heroInfo.getNation(), heroInfo.getStars());
		
		//基础属性
		Viewer.Hp[0].text = HeroUtil.getHeroBaseHP(heroInfo,currentLv,nextLevel,isLead).ToString();
		Viewer.Attack[0].text = HeroUtil.getHeroBaseAtk(heroInfo,currentLv,nextLevel,isLead).ToString();
		Viewer.Def[0].text = HeroUtil.getHeroBaseDef(heroInfo,currentLv,nextLevel,isLead).ToString();
		Viewer.MDef[0].text = HeroUtil.getHeroBaseMdef(heroInfo,currentLv,nextLevel,isLead).ToString();

		int[] heroStars ={heroInfo.getStars(),0};
		
		//进阶后变化
		Viewer.RightBody[0].SetActive(true);
		Viewer.RightBody[1].SetActive(true);
		// Both branches hide the preview, empty the material slots, show the top marker with zero
		// cost and return, so nothing below runs for a capped hero. The first branch catches the
		// lead hero only once its level is above the limit. The second catches any hero, the lead
		// included, at or above it.
		if(heroInfo.getPosition()==0 && forwardLevelLimit < heroInfo.getForwardlevel())
		{
			Viewer.RightBody[0].SetActive(false);
			Viewer.RightBody[1].SetActive(false);
			for(int i=0;i<Viewer.Items.Length;i++)
			{
				Viewer.Items[i].SetActive(false);
			}
			Viewer.CostMoney.text = "0";
			Viewer.ToTop.SetActive(true);
			return;
		}
		else if(forwardLevelLimit<=heroInfo.getForwardlevel())
		{
			Viewer.RightBody[0].SetActive(false);
			Viewer.RightBody[1].SetActive(false);
			for(int i=0;i<Viewer.Items.Length;i++)
			{
				Viewer.Items[i].SetActive(false);
			}
			Viewer.CostMoney.text = "0";
			Viewer.ToTop.SetActive(true);
			return;
		}
		else
		{
			Viewer.ToTop.SetActive(false);
		}
		// Preview hero for the next stage; it reuses the current hero's back data and then loads
		// the next stage's static record.
		Hero t =new Hero();
		t.setBackData(heroInfo.BackData);
		string sb =heroInfo.getHeroevolution();
		string id=heroInfo.getId().ToString();
		// With an evolution string, the next stage's hero id is column 1 of the row at forward
		// level + 1; without one, the current id is kept.
		if(string.Empty!=sb)
		{
			string[][] arr =StringUtil.str2Array(sb);
			id=arr[heroInfo.getForwardlevel()+1][1];
		}
		t.setData(_root.getData("sg_hero",id));
		nextLevel = heroInfo.getForwardlevel()+1;
		// This also raises the level seen through heroInfo, which the step below undoes.
		t.setForwardlevel(nextLevel);
		//阶级
		Viewer.Icon[1].mainTexture = _config.LoadTexture ("DialogHead/"+t.getQuanjiangpic2(), "GeneralsAdvanced") as Texture;
		Viewer.Name[1].text = _root.getTextColorByStars(t.getColor())+t.getName();
		Viewer.ForwardLevel[1].text ="+"+nextLevel;
		//等级
		Viewer.Level[1].text = currentLv.ToString();
		//定位
		Viewer.QuatityLevel[1].text =t.getQuality().ToString();
		
		heroStars[1]=t.getStars();
		//当前占位框
		for (int i=0;i<2;i++)
		{
			// Slot 0 is the current hero and slot 1 the preview. Above 4 stars the senior frame is
			// shown and the plain background sprite is cleared.
			if(4<heroStars[i])
			{
				Viewer.SeniorHeroBg[i].gameObject.SetActive(true);
				Viewer.LowHeroBg[i].spriteName=string.Empty;
			}else{
				Viewer.SeniorHeroBg[i].gameObject.SetActive(false);
				Viewer.LowHeroBg[i].spriteName = _root.getHeroIconBgSpriteByStars(heroStars[i]);
			}
		}
		Viewer.NationIcons[1].spriteName =HeroUtil.getNationSpriteName(t.getNation(), t.getStars());;
		
		//属性
		Viewer.Hp[1].text = HeroUtil.getHeroBaseHP(t,currentLv,nextLevel,isLead).ToString();
		Viewer.Attack[1].text = HeroUtil.getHeroBaseAtk(t,currentLv,nextLevel,isLead).ToString();
		Viewer.Def[1].text = HeroUtil.getHeroBaseDef(t,currentLv,nextLevel,isLead).ToString();
		Viewer.MDef[1].text = HeroUtil.getHeroBaseMdef(t,currentLv,nextLevel,isLead).ToString();
		
		//进阶材料
		// t shares heroInfo's back data, so this takes back the +1 given to the preview above.
		heroInfo.setForwardlevel(heroInfo.getForwardlevel()-1);
		string[][] arr2=StringUtil.str2Array(heroInfo.getForwardstep());
		// Column 1 of the current level's row is the id passed to getHeroForwardData, which
		// supplies the copper cost and the materials.
		string indexStr = arr2[heroInfo.getForwardlevel()][1];
		SimpleJSON.JSONNode forwardData=_root.heroService.getHeroForwardData(indexStr);
		m_forwardGoodList = new System.Collections.ArrayList();
		needNums = new List<int>();
		if(null!=forwardData)
		{
			// i walks each list and j is the next free slot. j is not reset between items and
			// cards, so hero cards fill the slots after the items.
			int i=0,j=0;
			//按钮隐藏
			for(;i<Viewer.Items.Length;i++)
			{
				Viewer.Items[i].SetActive(false);
			}
			Viewer.CostMoney.text = (string)forwardData["copper"];
			
			//材料选项
			string _goods=(string)forwardData["items"];
			if(string.Empty != _goods)
			{
				Goods _g=null;
				List<Goods> _b =null;
				string[][] _gArr=StringUtil.str2Array(_goods);
				for(i=0;i<_gArr.Length;i++)
				{
					// The returned list may hold several stacks of the same item, which the code
					// below sums.
					_b =_root.BagDataInc.getGoodsByItemId(int.Parse(_gArr[i][0]),true);
					Viewer.Items[j].SetActive(true);
					int num=int.Parse(_gArr[i][1]);
					int size=_b.Count;
					// When none are held, a sample record still supplies the icon and color, and
					// the slot reads 0 of the needed count in red.
					if(size==0)
					{
						_g = _root.BagDataInc.LoadSampleById(_gArr[i][0]);
						Viewer.ItemNums[j].text = "[ff0000]0/"+num;
						needNums.Add(0);
					}
					else
					{
						_g =_b[0];
						// With several stacks the count is the sum of their counts; a single
						// stack shows its own count in white when it is enough.
						if(1<size)
						{
							int total=0;
							foreach(Goods _s in _b)
							{
								total+=_s.getCount();
							}
							if(total<num)
							{
								Viewer.ItemNums[j].text ="[ff0000]"+total+"/"+num;
							}
							else
							{
								Viewer.ItemNums[j].text ="[00ff00]"+total+"/"+num;
							}
							needNums.Add(total);
						}
						else
						{
							if(_g.getCount()<num)
							{
								Viewer.ItemNums[j].text ="[ff0000]"+_g.getCount()+"/"+num;
							}
							else
							{
								Viewer.ItemNums[j].text ="[ffffff]"+_g.getCount()+"/"+num;
							}
							needNums.Add(_g.getCount());
						}
					}
					m_forwardGoodList.Add(_g);//存储改进阶需要的道具或者伙伴的数据，备用点击查看tips
					Viewer.ItemIcons[j].atlas = Viewer.ItemIconAtlas;
					Viewer.ItemIcons[j].spriteName = _g.getSmallIcon();
					Viewer.ItemIconBgs[j].spriteName = HeroUtil.getEquipIconBgSprite(_g.getColor());
					j++;
				}
			}
			//武将
			string _hero=(string)forwardData["card"];
			if(string.Empty!=_hero)
			{
				Hero _h=null;
				List<Hero> _b =null;
				string[][] _hArr=StringUtil.str2Array(_hero);
				for(i=0;i<_hArr.Length;i++)
				{
					// For cards the count shown is the number of matching heroes held, not a
					// summed stack count; for example, 2 held for 3 needed shows a red "2/3".
					// Cards add nothing to needNums.
					_b =_root.heroService.getHerosByHeroId(_hArr[i][0],true);
					Viewer.Items[j].SetActive(true);
					int num=int.Parse(_hArr[i][1]);
					int size=_b.Count;
					if(size<1)
					{
						_h = _root.heroService.LoadSampleById(_hArr[i][0]);
						Viewer.ItemNums[j].text = "[ff0000]0/"+num;
					}
					else
					{
						_h =_b[0];
						if(size<num)
						{
							Viewer.ItemNums[j].text ="[ff0000]"+size+"/"+num;
						}
						else
						{
							Viewer.ItemNums[j].text ="[00ff00]"+size+"/"+num;
						}
					}
					m_forwardGoodList.Add(_h);//存储改进阶需要的道具或者伙伴的数据，备用点击查看tips
					Viewer.ItemIcons[j].atlas = Viewer.HeroIconAtlas;
					Viewer.ItemIcons[j].spriteName = _h.getHeroIcon();
					Viewer.ItemIconBgs[j].spriteName = HeroUtil.getEquipIconBgSprite(_h.getColor());
					j++;
				}
			}
		}
	}
    
    void AddEventListener()
	{
		EventCenter.instance().asyn_add(this, "Php_18_2");
		
		this.Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_return_click", new EventData(this, null)));
        this.Viewer.AdvancedBtn.onClick.Add(new EventDelegate(this, "on_forward_click", new EventData(this, null)));
        this.Viewer.SelectHeroBtn.onClick.Add(new EventDelegate(this, "on_selectHero_click", new EventData(this, null)));
		
		for(int i=0;i<Viewer.IconBgBtns.Length;i++)
		{
			Viewer.IconBgBtns[i].onClick.Add(new EventDelegate(this, "on_IconBgBtns_click", new EventData(this,i.ToString())));
		}
	}
	
	/// <summary>
	/// Handles the "18-2" reply. On code 0 it merges the returned items, heroes, purse and site
	/// into shared data and reloads the hero by back id, so the rebuilt view shows the new level.
	/// It then plays the transition and the success panel. The guide check is sent whatever the
	/// code.
	/// </summary>
	private void Php_18_2(EventData _v)
	{
		int code =(_v.Data as JSONNode)["code"].AsInt;
		if(code==0)
		{
			JSONNode content =(_v.Data as JSONNode)["content"];
			_root.BagDataInc.analyseArrayDatas(content["itemlist"].AsArray, false);
			_root.heroService.updateHeroList(content);
			_root.RefreshPurse(content["purse"], false);
			_root.UserInfo["site"] = content["userinfo"]["site"];
			
			initView(_root.heroService.loadDataByBackId(heroInfo.getBackId()),markTag);
			hasAdvanced=true;

            // Set here and cleared at the end of advanceSuccess, which runs within this same call.
            animationOn = true;
            Transform qs = GameObject.Instantiate(Viewer.zhuangchangMC) as Transform;
            qs.parent = Viewer.transform;
            qs.localPosition = Vector3.zero;
            qs.localScale = Vector3.one;

            advanceSuccess();
		}
		EventCenter.instance().asyn_send(this, "checkNextNode", null);//调用新手引导
	}
    /// <summary>
    /// Places the success panel under this view and passes it the hero reloaded by initView.
    /// </summary>
    private void advanceSuccess()
    {

        Transform sucPanel = GameObject.Instantiate(Viewer.AdvanceSuccessPanel) as Transform;
        sucPanel.parent = Viewer.transform;
        sucPanel.localPosition = Vector3.zero;
        sucPanel.localScale = Vector3.one;

        HeroAdvanceSuccess heroAdvanceSucessScript = sucPanel.GetComponent<HeroAdvanceSuccess>();
        heroAdvanceSucessScript.initData(heroInfo, _root);

        animationOn = false;
    }

	private void on_selectHero_click()
	{
        if (animationOn)
            return;
	}
	
	//进阶
	private void on_forward_click()
	{
        if (animationOn)
            return;
		// Uses the same strength check that colors the level red in initView; it shows tip 1822
		// and sends no request.
		if(currentLv<nextNeedLv)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1822));
			return;
		}
		// Matches the capped case in initView and shows tip 10190 instead.
		if(forwardLevelLimit<=heroInfo.getForwardlevel())
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10190));
			return;
		}
		JSONNode heroNode = new JSONClass();
		heroNode["code"] = "18-2";
		heroNode["data"] = new JSONClass();
		// The server identifies the hero by its back id, and the reply is handled in Php_18_2.
		heroNode["data"]["user_hero_id"]=heroInfo.getBackId();
		_root.NetProxyInc.send_to_socket_php(heroNode,true);
	}

	/// <summary>
	/// Opens the screen that markTag points to, then always removes this controller. With tag 1,
	/// the squad model is refreshed if an advance happened, otherwise the squad control is added
	/// again. Tag 2 passes a new C_Generals, and other values pass null.
	/// </summary>
	private void on_return_click()
	{
		if(markTag==1)
		{
			_root.MVCManagerInc.hide_control("C_PeopleInfo");
			if(hasAdvanced)
			{
				((_root.MVCManagerInc.get_model("C_Squad") as M_Squad) as M_Squad).refresh();
			}
			else
			{
				_root.MVCManagerInc.add_control("C_Squad",null);
			}
		}
		else if(markTag==2)
		{
			_root.MVCManagerInc.add_control("C_PeopleInfo", null); 
			_root.MVCManagerInc.add_control("C_Generals", new C_Generals());
		}
		else
		{
			_root.MVCManagerInc.add_control("C_PeopleInfo", null); 
			_root.MVCManagerInc.add_control("C_Generals", null);
		}
		_root.MVCManagerInc.del_control("C_GeneralsAdvanced");
	}
	
	/// <summary>
	/// e.Name holds the slot index set in AddEventListener. Item slots pass their stored Goods and
	/// count. For a hero card, the bag is searched for the item whose id is "4" followed by the
	/// hero id, so hero 1023 gives 41023. That count, or 0, is appended to needNums and the last
	/// entry goes to the drop panel.
	/// </summary>
	void on_IconBgBtns_click(EventData e)
	{
		int index = int.Parse(e.Name);
		C_GoodPointDrop dropPanelControl = new C_GoodPointDrop();
		_root.MVCManagerInc.add_control("C_GoodPointDrop", dropPanelControl);
		Goods good;
		if(!(m_forwardGoodList[index] is Goods))//判断不是武将类型
		{
			Hero h = m_forwardGoodList[index] as Hero;
			string heroId = "4"+h.getId();
			List<Goods> haveHeros = _root.BagDataInc.getGoodsByItemId(int.Parse(heroId));
			if(null != haveHeros && haveHeros.Count>0)
			{
				good = haveHeros[0];
				needNums.Add(good.getCount());
			}
			else
			{
				good = _root.BagDataInc.LoadSampleById(heroId);
				needNums.Add(0);
			}
			dropPanelControl.Modeler.setInfo(good,needNums[needNums.Count-1]);
		}
		else
		{
			dropPanelControl.Modeler.setInfo(m_forwardGoodList[index] as Goods,needNums[index]);
		}
	}
	
	//刷新（天命、铜钱、金币）
	private void refreshPurse()
	{
		// Fills the strength, copper and gold labels from the shared user info, with copper passed
		// through copperTranslate.
		Viewer.FightValue.text = _root.UserInfo["strength"].Value;
		Viewer.Copper.text = StringUtil.copperTranslate(_root.UserInfo["copper"].Value);
		Viewer.Gold.text = _root.UserInfo["gold"].Value;
	}
	
	
	/// <summary>
	/// Undoes the listener registration from init and frees the textures that initView loaded under
	/// the "GeneralsAdvanced" group.
	/// </summary>
	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_18_2");
		SceneConfig.instance().ReleaseTexture("GeneralsAdvanced");
	}	
}
