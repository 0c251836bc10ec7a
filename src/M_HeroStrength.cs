/*
 * Drives a hero strengthening screen with two modes: feeding up to five other heroes as material
 * cards, or spending the player's hero-soul balance. init wires the buttons and subscribes to two
 * server replies; setInfo stores the hero and redraws everything through initData, which hands off
 * to initMenuBtn, refreshSelectHeros and refreshStrengthBar. Strengthen clicks send JSON requests
 * over the socket, and on a successful reply Php_18_14 or Php_18_15 reloads the hero and plays an
 * effect, after which SuccessAnimation shows any level gain and calls setInfo again. autoIds holds
 * the chosen material heroes across all of these, and animationBoo makes the click handlers return
 * early while an effect runs.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;


public class M_HeroStrength:ModelBase
{
	public V_HeroStrength Viewer;
	public C_HeroStrength Controler;
	
	
	/// <summary>
	/// Hero being strengthened; after each successful reply it is replaced by a freshly loaded copy
	/// from heroService.
	/// </summary>
	private Hero heroInfo;
	/// <summary>
	/// Back ids of the material heroes in slot order, so slot i shows autoIds[i];
	/// refreshSelectHeros only draws the first five.
	/// </summary>
	private List<string> autoIds;
	/// <summary>
	/// Chooser controller, created on first use and set back to null when the chooser returns its
	/// picks.
	/// </summary>
	private C_StrengthChoose herostrengthchoose;
	/// <summary>
	/// Exp needed at the current strength level, computed in initData; refreshStrengthBar treats 0
	/// as 1.
	/// </summary>
	private int needExp;
	/// <summary>
	/// Total exp of the chosen heroes, recomputed from scratch by each refreshSelectHeros call.
	/// </summary>
	private int cardExp;
	/// <summary>
	/// Number of heroes sent in the last card request, later handed to the combine effect.
	/// </summary>
	private int cardNum;
	/// <summary>
	/// Strength level captured just before a request; SuccessAnimation compares it with the
	/// reloaded level to detect a level-up.
	/// </summary>
	private int latestLevel;
	
	/// <summary>
	/// Chooses the return route in on_return_click: 1, 2, or any other value.
	/// </summary>
	private int markTag = 1;
	/// <summary>
	/// 1 means card mode, anything else soul mode; it survives setInfo, so a redraw keeps the
	/// current tab.
	/// </summary>
	private int btnType = 1;
	private static Dictionary<string,int> mf ;
	/// <summary>
	/// True from the start of a success effect until SuccessAnimation finishes.
	/// </summary>
	private bool animationBoo; 
	
	public M_HeroStrength()
	{
	}
	
	/// <summary>
	/// Must run before setInfo, because it creates autoIds, which initMenuBtn and
	/// refreshSelectHeros read.
	/// </summary>
	public void init()
	{
		autoIds = new List<string>();
		EventCenter.instance().asyn_add(this, "Php_18_14");
		EventCenter.instance().asyn_add(this, "Php_18_15");
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_return_click", new EventData(this, null)));
		Viewer.AddAutoBtn.onClick.Add(new EventDelegate(this, "on_addAuto_click", new EventData(this, null)));
		Viewer.CardStrengthBtn.onClick.Add(new EventDelegate(this, "on_cardStrength_click", new EventData(this, null)));			
		// The event name carries the count as text ("1" or "5"), which on_jianghunStrength_click
		// sends unchanged.
		Viewer.JianghunStrengthBtn.onClick.Add(new EventDelegate(this, "on_jianghunStrength_click", new EventData(this, "1")));
		Viewer.JianghunFiveStrengthBtn.onClick.Add(new EventDelegate(this, "on_jianghunStrength_click", new EventData(this, "5")));
		Viewer.JianghunBtn.onClick.Add(new EventDelegate(this, "on_menuBtn_click", new EventData(this, "jianghun")));
		Viewer.CardBtn.onClick.Add(new EventDelegate(this, "on_menuBtn_click", new EventData(this, "card")));
		// Each slot icon carries its index as text, so on_cardIcon_click knows which pick to drop.
		for(int i=0;i<5;i++) {
			Viewer.CardAddHeroBtn[i].onClick.Add(new EventDelegate(this, "on_cardAddHero_click", new EventData(this, null)));
			Viewer.CardHeroIconBtn[i].onClick.Add(new EventDelegate(this, "on_cardIcon_click", new EventData(this, i.ToString())));
		}
	}
	
	
	public void setInfo(Hero hero,int _markTag)
	{
		markTag = _markTag;
		heroInfo = hero;
		initData();
	}
	
	
	/// <summary>
	/// Opens the screen matching markTag, then removes this screen's controller in every case.
	/// </summary>
	private void on_return_click(EventData e)
	{
		if(markTag == 1) {
			_root.MVCManagerInc.hide_control("C_PeopleInfo");
			_root.MVCManagerInc.add_control("C_Squad",null);
		} else if(markTag == 2) {
			_root.MVCManagerInc.add_control("C_PeopleInfo",null);
			_root.MVCManagerInc.add_control("C_Generals",new C_Generals());
		} else {
			_root.MVCManagerInc.add_control("C_PeopleInfo",null);
			_root.MVCManagerInc.add_control("C_Generals",null);
		}
		_root.MVCManagerInc.del_control("C_HeroStrength");
	}
	
	public void on_addAuto_click()
	{
		if(animationBoo)
			return;
		
		// Takes the candidate material heroes for this hero, sorts them and keeps at most the
		// first five in list order.
		List<Hero> list = HeroUtil.sortFunction(_root.heroService.getStrengthAddedHeros(heroInfo.getBackId(),true));
		if(list != null) {
			autoIds.Clear();
			int len = list.Count;
			for(int i=0;i<len;i++) {
				if(i < 5) {
					autoIds.Add(list[i].getBackId());
				} else {
					break;
				}
			}
			refreshSelectHeros();
		} else {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10463));		
		}
		// The exp label is shown even when no candidates were found.
		Viewer.CardGetExp.gameObject.SetActive(true);
		EventCenter.instance().asyn_send(this,"checkNextNode",null);
	}
	
	private void on_menuBtn_click(EventData e)
	{
		if(animationBoo)
			return;
		
		switch(e.Name) {
		case "jianghun":
			initMenuBtn(2);
			break;
		case "card":
			initMenuBtn(1);
			break;
		}
	}
	
	/// <summary>
	/// Removes the pick at the clicked slot, shifting later picks left; for example, clicking slot
	/// 1 with [a,b,c] leaves [a,c].
	/// </summary>
	private void on_cardIcon_click(EventData e)
	{
		if(animationBoo)
			return;
		
		for(int i=0;i<5;i++) {
			if(e.Name == i.ToString() && autoIds.Count > 0) {
				autoIds.RemoveAt(i);
				refreshSelectHeros();
				return;
			}
		}
	}
	
	/// <summary>
	/// Clears the selection before the reply arrives, so cardNum keeps the sent count for the
	/// effect.
	/// </summary>
	public void on_cardStrength_click(EventData e)
	{
		if(animationBoo)
			return;
		
		Viewer.CardGetExp.gameObject.SetActive(false);
		// Captured before the empty-selection check, so it is updated even when nothing is sent.
		latestLevel = heroInfo.getStrengthlevel();
		JSONNode obj = new JSONClass();
		obj["code"] = "18-14";
		obj["data"] = new JSONClass();
		obj["data"]["user_hero_id"] = heroInfo.getBackId();
		
		JSONArray arr = new JSONArray();
		int count = autoIds.Count;
		if(count == 0) {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10464));
			return;
		}
		
		for(int i=0;i<count;i++) {
			// Copies the ids into the JSON array in slot order.
			arr[i] = autoIds[i];
		}
		cardNum = count;
		autoIds.Clear();
		refreshSelectHeros();
		obj["data"]["user_hero_ids"] = arr;
		_root.NetProxyInc.send_to_socket_php(obj,true);
		
		EventCenter.instance().asyn_send(this,"checkNextNode",null);
	}
	
	/// <summary>
	/// Sends the requested count as given; the reply decides whether the soul balance allowed it.
	/// </summary>
	public void on_jianghunStrength_click(EventData e)
	{
		if(animationBoo)
			return;
		
		latestLevel = heroInfo.getStrengthlevel();
		JSONNode obj = new JSONClass();
		obj["code"] = "18-15";
		obj["data"] = new JSONClass();
		obj["data"]["user_hero_id"] = heroInfo.getBackId();
		obj["data"]["count"] = e.Name;
		_root.NetProxyInc.send_to_socket_php(obj,true);
	}
	
	public void on_cardAddHero_click(EventData e)
	{
		if(animationBoo)
			return;
		
		// The chooser is created once and reused while open; it receives the current selection and
		// mode 1.
		if(herostrengthchoose == null) {
			herostrengthchoose = new C_StrengthChoose();
			_root.MVCManagerInc.add_control("herostrenthchoose",herostrengthchoose);
		}
		herostrengthchoose.Modeler.initData(heroInfo.getBackId(),autoIds,1);
	}
	
	/// <summary>
	/// Switches panels and tab sprites; in card mode the preview starts with 0 added exp before
	/// refreshSelectHeros redraws it with cardExp, while soul mode previews the player's whole
	/// herosoul balance.
	/// </summary>
	private void initMenuBtn(int type)
	{
		btnType = type;
		if(btnType == 1) {
			Viewer.CardStrengthObj.SetActive(true);
			Viewer.JiangHunStrengthObj.SetActive(false);
			Viewer.CardCostCoin.gameObject.SetActive(true);
			Viewer.CostCoin.gameObject.SetActive(false);
			Viewer.CostCoinObj.SetActive(true);
			Viewer.CardStrengthBtnObj.SetActive(true);
			Viewer.CardStrengthCostObj.SetActive(true);
			
			if(autoIds.Count > 0) {
				Viewer.CardGetExp.gameObject.SetActive(true);
			} else {
				Viewer.CardGetExp.gameObject.SetActive(false);
			}
			Viewer.CardBtn.gameObject.GetComponent<UISprite>().spriteName = "bt_006";
			Viewer.CardBtn.gameObject.GetComponent<UIButton>().normalSprite = "bt_006";
			Viewer.JianghunBtn.gameObject.GetComponent<UISprite>().spriteName = "bt_007"; 
			Viewer.JianghunBtn.gameObject.GetComponent<UIButton>().normalSprite = "bt_007";
			
			refreshStrengthBar(heroInfo.getStrengthexp(),needExp,0);
			refreshSelectHeros();
		} else {
			Viewer.CardStrengthObj.SetActive(false);
			Viewer.JiangHunStrengthObj.SetActive(true);
			Viewer.CardCostCoin.gameObject.SetActive(false);
			Viewer.CostCoin.gameObject.SetActive(true);
			Viewer.CardGetExp.gameObject.SetActive(false);
			Viewer.CostCoinObj.SetActive(false);
			Viewer.CardStrengthBtnObj.SetActive(false);
			Viewer.CardStrengthCostObj.SetActive(false);
			
			Viewer.CardBtn.gameObject.GetComponent<UISprite>().spriteName = "bt_007";
			Viewer.CardBtn.gameObject.GetComponent<UIButton>().normalSprite = "bt_007";
			Viewer.JianghunBtn.gameObject.GetComponent<UISprite>().spriteName = "bt_006"; 
			Viewer.JianghunBtn.gameObject.GetComponent<UIButton>().normalSprite = "bt_006";
			
			refreshStrengthBar(heroInfo.getStrengthexp(),needExp,_root.UserInfo["herosoul"].AsInt);
		}
	}
	
	public void onStrengthHeroChooseReturn(List<string> selectids) 
	{
		autoIds.Clear();
		// The field now refers to the list passed in by the chooser.
		autoIds=selectids;
		Viewer.CardGetExp.gameObject.SetActive(true);
		refreshSelectHeros();
		
		_root.MVCManagerInc.del_control("herostrenthchoose");
		herostrengthchoose = null;
	}
	
	/// <summary>
	/// Coin cost and gained exp use the same sum of sell exp plus strength exp; heroes giving
	/// 100+20 and 50+0 yield 170 for both.
	/// </summary>
	private void refreshSelectHeros()
	{
		int count = autoIds.Count;
		Hero hero; 
		int coinCost = 0;
		cardExp = 0;
		for(int i=0;i<5;i++) {
			if(i < count) {
				hero = _root.heroService.loadDataByBackId(autoIds[i]);
				Viewer.AddHeroIcons[i].gameObject.SetActive(true);
				Viewer.AddHeroIcons[i].mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + hero.getQuanjiangpic2(),"HeroStrength");
				coinCost = coinCost + hero.getSellexp() + hero.getStrengthexps();
				cardExp = cardExp + hero.getSellexp() + hero.getStrengthexps();
				Viewer.CardAddHeroBtn[i].gameObject.SetActive(false);
				Viewer.CardHeroIconBtn[i].gameObject.SetActive(true);
				Viewer.OtherHeroNames[i].text = _root.getTextColorByStars(hero.getColor()) +  hero.getName();
			} else {
				Viewer.CardAddHeroBtn[i].gameObject.SetActive(true);
				Viewer.CardHeroIconBtn[i].gameObject.SetActive(false);
			}
		}
		
		Viewer.ExpPersent.text = heroInfo.getStrengthexp() + "/" + needExp;
		Viewer.CardCostCoin.text = coinCost.ToString();
		Viewer.CardGetExp.text =  cardExp.ToString();
		refreshStrengthBar(heroInfo.getStrengthexp(),needExp,cardExp);
	}

	
	private void initData()
	{
		// Displayed stats are computed against the heroes whose position is above zero.
		List<Hero> valuableHeroList = _root.heroService.getAllHerosPositionGreaterThanZero();
		Viewer.StrenghtLv.text = heroInfo.getStrengthlevel().ToString();
		Viewer.Hp.text = HeroUtil.caculate_hp(heroInfo,valuableHeroList).ToString();
		Viewer.Act.text = HeroUtil.caculate_atk(heroInfo,valuableHeroList).ToString();
		Viewer.PhDef.text = HeroUtil.caculate_def(heroInfo,valuableHeroList).ToString();
		Viewer.MagDef.text = HeroUtil.caculateMagicDef(heroInfo,valuableHeroList).ToString();
		Viewer.HeroIcon.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + heroInfo.getQuanjiangpic2(),"HeroStrength");
		Viewer.HeroIcon.MakePixelPerfect();
		int stars = heroInfo.getStars();
		Viewer.HeroName.text = _root.getTextColorByStars(heroInfo.getColor()) +  heroInfo.getName(); 
		// Turns on the first min(stars, 5) star objects.
		for(int i=0;i<5;i++) {
			if(i < stars) {
				Viewer.Stars[i].SetActive(true);
			} else {
				break;
			}
		}
		
		needExp = HeroUtil.strengthNeedExp(heroInfo.getType(),heroInfo.getNation(),heroInfo.getStrengthlevel());
		Viewer.CurHeroSoul.text = _root.UserInfo["herosoul"];
		// Remaining exp to the next level, floored at zero: need 500 with 320 held gives 180.
		int needSoul = needExp - heroInfo.getStrengthexp() > 0 ? needExp - heroInfo.getStrengthexp() : 0;
		Viewer.NextNeedSoul.text = needSoul.ToString();
		Viewer.CostCoin.text = needSoul.ToString();
		Viewer.GetExp.text = needSoul.ToString();
			
		initMenuBtn(btnType);
		// Runs after initMenuBtn, so slot icons it just showed are hidden here, and the exp label
		// is hidden next whatever the mode set.
		foreach(MVCEventTrigger mVCEventTrigger in Viewer.CardHeroIconBtn) {
			mVCEventTrigger.gameObject.SetActive(false);
		}
		Viewer.CardGetExp.gameObject.SetActive(false);
		Viewer.Power.text = _root.UserInfo["strength"];
		Viewer.Coin.text = StringUtil.copperTranslate(_root.UserInfo["copper"].Value);
		Viewer.Gold.text = _root.UserInfo["gold"];
	}
	
	/// <summary>
	/// The bar is 364 wide at full; the first bar shows current exp and the second shows exp plus
	/// _cost, both clamped.
	/// </summary>
	private void refreshStrengthBar(int _curExp,int _needExp,int _cost)
	{
		if(_needExp == 0)
			_needExp = 1; 
		int width = Mathf.FloorToInt((float)_curExp/_needExp*364);
		if(width >364){
			Viewer.CurStrengthenBar.width = 364;
		} else {
			Viewer.CurStrengthenBar.width = width;
		}
		
		// With 300 held, 600 needed and 400 added, (700/600)*364 floors to 424, clamped to 364, so
		// a next level is shown; exactly 600 gives 364, which is not over 364, so the label stays
		// empty.
		width = Mathf.FloorToInt((float)(_curExp+_cost)/_needExp*364);
		if(width >364){
			Viewer.StrengthAfterBar.width = 364;
			if(btnType == 1) {
				// Card mode asks HeroUtil for the level reached using this exp, while soul mode
				// always shows one level up.
				Viewer.NewStrengthLv.text = HeroUtil.getHeroNextLvByUseExp(heroInfo,_cost).ToString();
			} else {
				Viewer.NewStrengthLv.text = (heroInfo.getStrengthlevel() + 1).ToString();
			}
		} else {
			Viewer.StrengthAfterBar.width = width;
			Viewer.NewStrengthLv.text = string.Empty;
		}
	}
	
	
	#region Listen Function
	
	/// <summary>
	/// Only code 0 is acted on; any other reply code leaves the screen as it was.
	/// </summary>
	private void Php_18_14(EventData _v)
	{
		int _code = (_v.Data as JSONNode)["code"].AsInt;
		if(_code == 0) {
			JSONNode content = (_v.Data as JSONNode)["content"];
			_root.heroService.updateHeroList(content);
			_root.RefreshPurse(content["purse"],false);
			heroInfo = _root.heroService.loadDataByBackId(heroInfo.getBackId());
			StrengthSuccessAnimation(false); 
		}
	}
	
	private void Php_18_15(EventData _v)
	{
		int _code = (_v.Data as JSONNode)["code"].AsInt;
		if(_code == 0) {
			JSONNode content = (_v.Data as JSONNode)["content"];
			_root.heroService.updateHeroList(content);
			_root.RefreshPurse(content["purse"],false);
			heroInfo = _root.heroService.loadDataByBackId(heroInfo.getBackId());
			StrengthSuccessAnimation(true);		
		}
		

	}
		
	/// <summary>
	/// Flag true plays the soul effect and false the card effect; either way SuccessAnimation is
	/// scheduled after that effect's delay from the viewer.
	/// </summary>
	private void StrengthSuccessAnimation(bool flag)
		{
		
		if(animationBoo) 
			return;
		
		animationBoo = true;
		Transform trans;
		if(flag) {
			trans = GameObject.Instantiate(Viewer.SoulAnimator) as Transform;
			trans.parent = Viewer.RoleIconObj;
			StrengthAnimation soulAnimator = trans.GetComponent<StrengthAnimation>();
			soulAnimator.init(false);
			trans.localPosition = Vector3.zero;
			trans.localScale = Vector3.one;
			Invoke("SuccessAnimation",Viewer.SoulTimeInvoke);
		} else {
			trans = GameObject.Instantiate(Viewer.CardAnimator) as Transform;
			trans.parent = Viewer.SuccessPanleObj.transform;
			StrengthCombineAnimation cardAnimator = trans.GetComponent<StrengthCombineAnimation>();
			trans.localPosition = Vector3.zero;
			trans.localScale = Vector3.one;
			cardAnimator.init(cardNum);
			Invoke ("SuccessAnimation",Viewer.CardTimeInvoke);
		}		
	}
	
	/// <summary>
	/// An unchanged level only redraws; otherwise the effect receives the gain, such as 2 for level
	/// 3 to 5, before the redraw clears the guard.
	/// </summary>
	private void SuccessAnimation()
	{
		int curLevel = heroInfo.getStrengthlevel();
		if(curLevel == latestLevel) {
			setInfo(heroInfo,markTag);
			animationBoo = false;
			return;
		}
		Transform trans =  GameObject.Instantiate(Viewer.SuccessAnimator) as Transform;
		trans.parent = Viewer.SuccessPanleObj;
		trans.localPosition = Vector3.zero;
		trans.localScale = Vector3.one;
		EquipStrengthSuccess soulAnimator = trans.GetComponent<EquipStrengthSuccess>();
		soulAnimator.init(curLevel - latestLevel,false);
		latestLevel = curLevel;
		
		setInfo(heroInfo,markTag);
		animationBoo = false;
	}


	#endregion


	/// <summary>
	/// Unsubscribes both replies and releases the texture group used by every icon loaded on this
	/// screen.
	/// </summary>
	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_18_14");
		EventCenter.instance().remove(this,"Php_18_15");
		SceneConfig.instance().ReleaseTexture("HeroStrength");
		
	}
}
