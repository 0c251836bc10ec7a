/*
 * Shows the result of a hero card draw and lets the player draw again. setInfo takes the drawn
 * heroes and the shop entry, then calls DrawOneCard for exactly one hero or DrawTenCard for any
 * other count, which builds animated cards through TenCardReward. Every redraw button goes through
 * on_buy_click, which picks one of three requests from the isLimitHero and isHeroIncoming flags
 * that setInfo sets from whichComing. count, m_index, heroId and those flags stay in fields
 * between setInfo and the button handlers, so setInfo must run before any button is used.
 */
using System;
using System.Collections.Generic;
using System.Linq; 
using UnityEngine;
using SimpleJSON;

public class M_ShopCard : ModelBase
{
    public V_ShopCard Viewer;
	public C_ShopCard Controler;

    private int shopid;
    private string heroId ;
    private bool isLimitHero ;
    private bool isTenCardInto;
    private bool isHeroIncoming;
    /// <summary>
    /// Holds the card objects of the last ten-draw so cleanRewards can destroy them; TenCardReward
    /// writes one slot per hero.
    /// </summary>
    private GameObject[] rewardObjs = new GameObject[10];  
	private JSONNode heroData;
    private int heroStar ;
    private int heroColor;
	private Vector3 tempVec;
	private List<JSONNode> m_heroList; //英雄数据列表
	private JSONNode m_info;
	private int index;
    private string m_index;
	/// <summary>
	/// Stays -1 until setInfo reads whichComing; 1 sets isLimitHero, 2 sets isHeroIncoming and
	/// stores m_index.
	/// </summary>
	private int whitchComing = -1;
	private int count;

    public void init()
    {
        // Handlers are named by string, so these names must match the methods below; the EventData
        // value (1 or 10) becomes the draw count in on_buy_click.
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
        Viewer.ViewHeroBtn.onClick.Add(new EventDelegate(this, "on_view_click", new EventData(this, null)));
        Viewer.ContinueBuyBtn.onClick.Add(new EventDelegate(this, "on_buy_click", new EventData(this, null, 1)));
        Viewer.ShareBtn.onClick.Add(new EventDelegate(this, "on_share_click", new EventData(this, null)));
        Viewer.OneCardBtn.onClick.Add(new EventDelegate(this, "on_buy_click", new EventData(this, null, 1)));
        Viewer.TenCardBtn.onClick.Add(new EventDelegate(this, "on_buy_click", new EventData(this, null, 10)));
    }
	public void Destroy(){
		SceneConfig.instance().ReleaseTexture("ShopCard");
	}

	//设置参数
	public void setInfo(List<JSONNode> herolist,JSONNode info,int index){  
		shopid = info["id"].AsInt;
		m_heroList = herolist;
		m_info = info;
		this.index = index;
		whitchComing = info["whichComing"].AsInt;
		// Values other than 1 and 2 leave both flags as they were.
		if(whitchComing == 1){
			Viewer.OneMoreBuyTxt.text = "再抽一次";
			isLimitHero = true;
			isHeroIncoming = false;
		}
		else if(whitchComing == 2){
			m_index = info["index"].Value;
			Viewer.OneMoreBuyTxt.text = "再抽一次";
			isLimitHero = false;
			isHeroIncoming = true;
		}
		Viewer.OneCardEffects[1].SetActive(false);
		Viewer.TenCardEffect.SetActive(false);
		Viewer.OneCardEffects[0].SetActive(false);
		// Only a count of one takes the single-draw layout; every other count, zero included,
		// takes the ten-draw layout.
		int heroNum = herolist.Count;//武将的个数
		if(heroNum == 1){//抽一次
			DrawOneCard();
		}else{//抽十次英雄
			DrawTenCard();
		}
	}

	//抽一次
	private void DrawOneCard(){  
		// Hides EnabledClick, which on_buy_click shows before a ten-draw request.
		Viewer.EnabledClick.SetActive(false);
		Viewer.MupBtnsObj.gameObject.SetActive(false);
        heroData = m_heroList[0]["info"];
        heroId = heroData["id"].Value;
		heroStar = heroData["stars"].AsInt;
        heroColor = heroData["color"].AsInt;

		//获得英雄可见Item
		if(index == 0){   //免费抽一次
			List<Goods> itemList = _root.BagDataInc.getGoodsByItemId(60001);
            if (itemList.Count == 0)
                Viewer.PropNums.text = "0";
            else
			    Viewer.PropNums.text = itemList[0].getCount().ToString();
			Viewer.PropNums.gameObject.SetActive(true);

			Viewer.Price.gameObject.SetActive(false);
			Viewer.RecruitObj.SetActive(false);
		}else{
			Viewer.ContinueBuyBtn.gameObject.SetActive(true);
			Viewer.ViewHeroBtn.gameObject.SetActive(true);
			Viewer.PropNums.gameObject.SetActive(false);
			
			List<Goods> itemList = _root.BagDataInc.getGoodsByItemId(m_info["consume_item_id"].AsInt);
			int itemNum = 0;
			if(itemList != null && itemList.Count > 0)
				itemNum = itemList[0].getCount();
			
			if(itemNum > 0){
				Viewer.CostRecruitCount.text = "1";
				Viewer.Price.gameObject.SetActive(false);
				Viewer.RecruitObj.transform.localPosition = new Vector3(7, 152, 0);
			}else{
				Viewer.Price.text = (String)m_info["gold"];
				Viewer.Price.gameObject.SetActive(true);
				Viewer.RecruitObj.SetActive(false);
				Viewer.Price.transform.localPosition = new Vector3(25, 152, 0);
			}
		}

		// Without the Share button, the Close button is moved to x = 0.
		if(heroStar < 5){
			Viewer.ShareBtn.gameObject.SetActive(false);
			tempVec = Viewer.CloseBtn.transform.localPosition;
			tempVec.x = 0;
			Viewer.CloseBtn.transform.localPosition = tempVec;
		}else{
			Viewer.ShareBtn.gameObject.SetActive(true);
		}
		//五星以上的武将有两个特效
		if(heroStar < 5){
			Viewer.OneCardEffects[1].SetActive(false);
			Viewer.TenCardEffect.SetActive(false);
			Viewer.OneCardEffects[0].SetActive(true);
        }else{
            Viewer.TenCardEffect.SetActive(false);
            Viewer.OneCardEffects[0].SetActive(false);
			Viewer.OneCardEffects[1].SetActive(true);
		}
		//添加武将属性信息
        Viewer.ColorDi.spriteName = StringUtil.getColorDiByStars(heroColor);
		Viewer.HeroName.text = _root.getTextColorByStars(heroColor) + (String)heroData["name"];
		string quanjiangpath = (String)heroData["quanjiangpic2"];
		change_head(quanjiangpath);
		// Turning OneCard off and on again makes its components run OnDisable and OnEnable on
		// every single draw.
		Viewer.OneCard.SetActive(false);
		Viewer.OneCard.SetActive(true);
		// Turns on the first heroStar star objects: with heroStar 3, Stars[0] to Stars[2] show and
		// the rest are hidden.
		for(int i=0;i<Viewer.Stars.Length;i++){
			Viewer.Stars[i].SetActive(false);
			if(i < heroStar)
				Viewer.Stars[i].SetActive(true);
		}
		Viewer.Grid.Reposition();
		Viewer.OneRewardObj.SetActive(true);
	}

	//抽十次
	private void DrawTenCard(){
		// setEnableClick is invoked by name after 2 seconds, so renaming it breaks this call.
		Invoke("setEnableClick", 2f);	
		int price = m_info["gold"].AsInt;//一次英雄的价格
		// A positive freeremainseconds shows the single price; zero or less shows FreeOneTag
		// instead.
		int freeOne = m_info["freeremainseconds"].AsInt;//是否免费抽一次的剩余时间
		if(freeOne > 0){
			Viewer.MupPrice.gameObject.SetActive(true);
			Viewer.MupPrice.text = price.ToString();
			Viewer.FreeOneTag.SetActive(false);
		}else{
			Viewer.MupPrice.gameObject.SetActive(false);
			Viewer.FreeOneTag.SetActive(true);
		}

		Viewer.Price.text = m_info["tengold"].Value;

		// 抽十次的时候特效变化
		Viewer.OneCardEffects[0].SetActive(false);
		Viewer.OneCardEffects[1].SetActive(false);
		Viewer.TenCardEffect.SetActive(true);

		// Both whichComing branches override the choice above: FreeOneTag is hidden and the single
		// price is always shown.
		if(whitchComing == 1){
			Viewer.FreeOneTag.SetActive(false);
			isTenCardInto = true;
			isLimitHero = true;
			Viewer.MupPrice.gameObject.SetActive(true);
			Viewer.MupPrice.text = price.ToString();
			Viewer.OneMore.text = "再抽一次";
			Viewer.TenMore.text = "再抽十次";
		}else if(whitchComing == 2){
			Viewer.FreeOneTag.SetActive(false);
			isTenCardInto = true;
			isHeroIncoming = true;
			Viewer.MupPrice.gameObject.SetActive(true);
			Viewer.MupPrice.text = price.ToString();
			Viewer.OneMore.text = "再抽一次";
			Viewer.TenMore.text = "再抽十次";
		}
			
		Viewer.RecruitObj.SetActive(false);	
		Viewer.Price.transform.localPosition = new Vector3(184, 128, 0);
		cleanRewards();
		TenCardReward(m_heroList); 
	}

	private void change_head( String _name)
	{ 
		Viewer.HeroIcon.sprite = SceneConfig.instance().LoadSprite ("DialogHead/" + _name, "ShopCard");
	}

	//清空附属对象
	private void cleanRewards() {
		for (int i = 0; i < rewardObjs.Length; i++) {
			UnityEngine.Object.Destroy(rewardObjs[i]);
			rewardObjs[i] = null;
		}
		// Object.Destroy only takes effect at the end of the frame; detaching now removes the old
		// cards from MupParent before the new ones are parented.
		Viewer.MupParent.DetachChildren();
	}

	public void setEnableClick() {
		Viewer.EnabledClick.SetActive(false);
	}

	//抽十次的时候的显示
    private void TenCardReward(List<JSONNode> herolist)
    {
		int heroNum = herolist.Count;
		Viewer.OneRewardObj.SetActive(false);
		Viewer.PropNums.gameObject.SetActive(false);
	
		Viewer.ViewHeroBtn.gameObject.SetActive(false);
		Viewer.ContinueBuyBtn.gameObject.SetActive(false);

		for (int i = 0; i < heroNum; i++) {
			JSONNode heroData = herolist[i]["info"];
			// These locals shadow the fields of the same names; heroStar here is read from the
			// color key and picks the icon background and name color.
			int heroStar = heroData["color"].AsInt;
			Transform twc = (Transform)Instantiate(Viewer.HeroCard);
			twc.parent = Viewer.MupParent;
			// Each card starts at the parent origin, turned 90 degrees about x and at scale 4,
			// then tweens to upright at scale 0.85.
			twc.localPosition = new Vector3(0, 0, 0);
			twc.localEulerAngles = new Vector3(90, 0, 0);
			twc.localScale = new Vector3(4f, 4f, 4f);
            ShopHeroIcon smtw = twc.GetComponent("ShopHeroIcon") as ShopHeroIcon;
            smtw.IconBg.spriteName = HeroUtil.getIconBgByStar3(heroStar);
			smtw.Name.text = _root.getTextColorByStars(heroStar) + (String)heroData["name"];
            smtw.HeadTexture.sprite = SceneConfig.instance().LoadSprite("FightHead/" + (String)heroData["zhanjiangpic"], "ShopCard");
			rewardObjs[i] = twc.gameObject;
			// The delay of 0.1 s per index shows the cards one after another: card 0 at once, card
			// 9 after 0.9 s, each scaling over 0.2 s.
			TweenScale scale = TweenScale.Begin(twc.gameObject, 0.2f, new Vector3(0.85f, 0.85f, 0.85f));
			scale.delay = 0.1f * i;
			// The rotation tween lasts a thousandth of a second, so each card snaps upright when
			// its delay ends; from is set after Begin so it starts at 90 degrees.
			TweenRotation rotate = TweenRotation.Begin(twc.gameObject, 0.001f, new Quaternion(0, 0, 0, 1));
			rotate.delay = 0.1f * i;
			rotate.from = new Vector3(90, 0, 0);
		}
		Viewer.MupGrid.Reposition();
		Viewer.MupBtnsObj.SetActive(true);
	}

	//关闭按键
	public void on_close_click(EventData e) {		
		_root.MVCManagerInc.del_control("C_ShopCard");
		// Only isTenCardInto and isLimitHero are reset here; isHeroIncoming keeps its value.
		EventCenter.instance().asyn_send(this, "checkNextNode", null);
		isTenCardInto = false;
		isLimitHero = false;    
	}
	public void on_share_click(EventData e)
	{
		SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10459));
	}	
	//查看英雄
	public void on_view_click(EventData e) {
        C_HeroInfo controlerNew = new C_HeroInfo();
        _root.MVCManagerInc.add_control("C_HeroInfo", controlerNew);
		// heroId is set only by DrawOneCard.
		Hero hero = _root.heroService.LoadSampleById (heroId);
		controlerNew.Modeler.SetInfo (hero, 3);
	}
	//抽卡的一系列操作
	public void on_buy_click(EventData e){	
		count = (int)e.Data;
        // Nothing happens unless checkBagFull returns -1. A single draw clears the ten-draw cards
        // first; a ten-draw shows EnabledClick until DrawTenCard's delayed setEnableClick hides
        // it.
        if (BagData.instance().checkBagFull(true) == -1)
        {
            if (count == 1)
                cleanRewards();
            else
                Viewer.EnabledClick.SetActive(true);

            // isLimitHero takes precedence over isHeroIncoming; with neither set, the request goes
            // to the store draw for shopid.
            if (isLimitHero)
                send_php39_8();
            else if (isHeroIncoming)
                send_to_Php_38_26(m_index,count);
            else
                send_php12_2();
        }
	}

	//抽卡请求
	public void send_php12_2(){
		JSONNode jsonObj = new JSONClass ();
		jsonObj ["code"] = "12-2";
		jsonObj ["data"] = new JSONClass ();
		// store_id and count are both sent as strings.
		jsonObj ["data"]["store_id"] = shopid.ToString();
		jsonObj["data"]["count"] = count.ToString ();
		_root.NetProxyInc.send_to_socket_php (jsonObj,true);
	}

    public void send_php39_8()
    {
        JSONNode jsonObj = new JSONClass();
        jsonObj["code"] = "38-9";
        jsonObj["data"] = new JSONClass();
        jsonObj["data"]["type"] = "3";
        jsonObj["data"]["count"] = count.ToString();
        _root.NetProxyInc.send_to_socket_php(jsonObj,true);
    }

	//抽卡请求
	public void send_to_Php_38_26(string index, int count){
        JSONNode jsonObj = new JSONClass();
        jsonObj["code"] = "38-26";
        jsonObj["data"] = new JSONClass();
        jsonObj["data"]["type"] = "2";
        jsonObj["data"]["count"] = count.ToString();
        jsonObj["data"]["index"] = index;
        _root.NetProxyInc.send_to_socket_php(jsonObj, true);
	}

}
