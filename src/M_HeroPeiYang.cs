/*
 * Drives the hero training screen for four growth attributes. setInfo computes each attribute's
 * cap from the sg_hero_grow row that matches the hero's star and strength level, then draws the
 * current values, the pending changes and the training-item count. The train button checks item,
 * copper or gold for the chosen mode and sends 18-22, while the replay button sends 18-23 and
 * plays the liquid effect. Both replies pass herogrowdata to analyAttrInfo, which counts on top of
 * isInitNum and uses it to choose which button is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_HeroPeiYang : ModelBase
{
	public	C_HeroPeiYang	Controler;
	public	V_HeroPeiYang	Viewer;
	
	private Hero		m_Hero;
	/// <summary>
	/// Counts how many of the four attributes have a change of exactly "0"; a value of 4 means
	/// nothing is pending.
	/// </summary>
	private int			isInitNum;
	private bool		isHasReplaied;
	private string[][]	recordTainAttrs;
	/// <summary>
	/// Caps by index are 0 health, 1 physical defense, 2 magic defense and 3 attack, and the same
	/// order indexes the view arrays.
	/// </summary>
	private int[]		attrLimits = new int[4];
	private int			trainDanNum;
	private int			TrainDanId = 60004;

	/// <summary>
	/// Cleared by any negative change during an analyAttrInfo pass, and set back to true at the end
	/// of that pass.
	/// </summary>
	private bool		isHasPositiveVal = true;
	private int			LiquidHeigh = 130;
	/// <summary>
	/// For each attribute, 1 means its change is non-zero, 0 means zero, and -1 means the reply had
	/// no row for it; playLiquadAnima lights effects only for 1.
	/// </summary>
	private int[]		recordAttrs = new int[4];
	private string		selectMode = string.Empty;
	private Vector3		replayBtnPos;

	
	public void init ()
	{
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_ReturnBtn_click", new EventData(this)));
		Viewer.TrainBtn.onClick.Add(new EventDelegate(this, "on_TrainBtn_click", new EventData(this)));
		Viewer.ReplayBtn.onClick.Add(new EventDelegate(this, "on_ReplayBtn_click", new EventData(this)));
		EventCenter.instance().asyn_add(this,"Php_18_22");
		EventCenter.instance().asyn_add(this,"Php_18_23");
		replayBtnPos = Viewer.ReplayBtn.transform.localPosition;
	}


	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_18_22");
		EventCenter.instance().remove(this,"Php_18_23");
		SceneConfig.instance().ReleaseTexture("HeroPeiYang");
	}

	public void setInfo(Hero hero)
	{
		m_Hero = hero;
		initUserInfo();
		initHeroInfo();
		initAttrInfo();
		initTrainDanInfo();
	}
	
	private void initUserInfo()
	{
		Viewer.FightValue.text = _root.UserInfo["strength"].Value;
		Viewer.Copper.text = StringUtil.copperTranslate(_root.UserInfo["copper"].Value);
		Viewer.Gold.text = _root.UserInfo["gold"].Value;
	}
	
	private void initHeroInfo()
	{
		Viewer.MainIcon.mainTexture = SceneConfig.instance().LoadTexture("FightHead/" + m_Hero.getZhanJiangPic(),"HeroPeiYang");
		Viewer.Name.text = HeroUtil.getTextColorBgStar(m_Hero.getColor()) + m_Hero.getName();
	}
	
	private void initAttrInfo()
	{
		JSONArray GrowArray = _root.getAllDatas("sg_hero_grow","StarLevel",m_Hero.getStars()+string.Empty);
		JSONNode target = null;
		// Picks the first row whose MinLevel..MaxLevel range holds the strength level; the cap
		// lines below need such a row to exist.
		foreach(JSONNode node in GrowArray) {
			if(node["MinLevel"].AsInt<=m_Hero.getStrengthlevel() && m_Hero.getStrengthlevel()<=node["MaxLevel"].AsInt) {
				target = node;
				break;
			}
		}
		
		Hero heroSmp = _root.heroService.LoadSampleById(m_Hero.getId());
		JSONNode heroInfo = _root.heroService.getHeroInfoByBackId(heroSmp);
		// Cap = floor(factor × base stat), so an HPLimit of 1.5 with a heath of 2000 gives 3000.
		attrLimits[0] = Mathf.FloorToInt(target["HPLimit"].AsFloat*heroInfo["heath"].AsFloat);
		attrLimits[1] = Mathf.FloorToInt(target["DefLimit"].AsFloat*heroInfo["physicaldefense"].AsFloat);
		attrLimits[2] = Mathf.FloorToInt(target["MagDefLimit"].AsFloat*heroInfo["magicaldefense"].AsFloat);
		attrLimits[3] = Mathf.FloorToInt(target["AtkLimit"].AsFloat*heroInfo["attack"].AsFloat);
		
		recordTainAttrs = m_Hero.getHeroGrowData();
		analyAttrInfo(recordTainAttrs);
	}
	
	private void analyAttrInfo(string[][] fourAttrs)
	{
		for(int _i=0;_i<recordAttrs.Length;_i++) {
			recordAttrs[_i] = -1;
		}

		// Each row is [type, current, change]; types 1, 4, 5 and 9 map to indices 0-3, and any
		// other type is skipped.
		foreach(string[] attr in fourAttrs)
		{
			switch(attr[0])
			{
			case "1":		//生命
				setAttrInfoByIndex(0,attr);
				break;
			case "4":		//物防
				setAttrInfoByIndex(1,attr);
				break;
			case "5":		//法防
				setAttrInfoByIndex(2,attr);
				break;
			case "9":		//攻击
				setAttrInfoByIndex(3,attr);
				break;
			}
		}

		// When changes are pending and none is negative, the train button is hidden and the replay
		// button takes its place; when there are no changes at all, the layout is restored. If
		// some change is negative, the layout is left as it was.
		if(isHasPositiveVal && isInitNum!=4 && m_Hero.isHasHeroGrowData()) {
			Viewer.TrainBtn.gameObject.SetActive(false);
			Vector3 pos = Viewer.TrainBtn.transform.localPosition;
			Viewer.ReplayBtn.transform.localPosition = pos;
		}
		else if(isInitNum==4) {
			Viewer.TrainBtn.gameObject.SetActive(true);
			Viewer.ReplayBtn.transform.localPosition = replayBtnPos;
		}
		isHasPositiveVal = true;
	}

	private void setAttrInfoByIndex(int index,string[] attrData)
	{
		Viewer.CurrentValues[index].text = attrData[1] + "/" + attrLimits[index];
		// Fill height = current / cap × 130, truncated, so 1500 of 3000 gives 65.
		Viewer.LiquidPic[index].height = (int)(float.Parse(attrData[1])/attrLimits[index]*LiquidHeigh);
		int t = System.Convert.ToInt32(attrData[2]);
		// Positive changes show the up sprite in green; negative changes use the other sprite in
		// red and clear isHasPositiveVal.
		if(t>0) {
			Viewer.AddAnimPic[index].gameObject.SetActive(true);
			Viewer.AddAnimPic[index].spriteName = "w_0171";
			Viewer.AddValues[index].text =  "[00ff00]" + attrData[2];
			recordAttrs[index] = 1;
		}
		else if(t<0) {
			isHasPositiveVal = false;
			Viewer.AddAnimPic[index].gameObject.SetActive(true);
			Viewer.AddAnimPic[index].spriteName = "w_0171a";
			Viewer.AddValues[index].text = "[ff0000]" + attrData[2];
			recordAttrs[index] = 1;
		}
		else if(t==0) {
			Viewer.AddAnimPic[index].gameObject.SetActive(false);
			Viewer.AddValues[index].text = attrData[2];
			recordAttrs[index] = 0;
		}

		// This compares text, so only an exact "0" counts, not another string that parses to zero.
		if(attrData[2]=="0")
			isInitNum++;
	}

	private void initTrainDanInfo()
	{
		List<Goods> list = _root.BagDataInc.getGoodsByItemId(TrainDanId);
		if(list!=null && list.Count>0) {
			trainDanNum = list[0].getCount();
			Viewer.TrainDan.text = trainDanNum + string.Empty;
		}
		else {
			trainDanNum = 0;
			Viewer.TrainDan.text = trainDanNum + string.Empty;
		}
	}
	
	private IEnumerator playLiquadAnima()
	{
		//播放培养特效
		for(int i=0;i<Viewer.LiquidEffictObj.Length;i++) {
			if(recordAttrs[i] == 1) {
				Viewer.LiquidEffictObj[i].SetActive(true);
			}
		}

		yield return new WaitForSeconds(1.3f);
		SceneConfig.instance().show_systemTips(_root.getLanguageByCode(11030));
		foreach(GameObject obj in Viewer.LiquidEffictObj) {
			obj.SetActive(false);
		}
	}

	//send info to server
	private void send_to_Php_18_22()
	{
		JSONNode node = new JSONClass();
		node["code"] = "18-22";
		node["data"] = new JSONClass();
		node["data"]["user_hero_id"] = m_Hero.getBackId();
		node["data"]["mode"] = selectMode;
		node["data"]["count"] = "1";
		_root.NetProxyInc.send_to_socket_php(node, true);

		EventCenter.instance().asyn_send(this,"checkNextNode",null);
	}

	private void send_to_Php_18_23()
	{
		JSONNode node = new JSONClass();
		node["code"] = "18-23";
		node["data"] = new JSONClass();
		node["data"]["user_hero_id"] = m_Hero.getBackId();
		node["data"]["action"] = "1";
		_root.NetProxyInc.send_to_socket_php(node, true);

		EventCenter.instance().asyn_send(this,"checkNextNode",null);
	}
	
	#region EventListener
	public void Php_18_22(EventData e)
	{
		JSONNode content = ((JSONNode)e.Data)["content"];
		_root.RefreshPurse(content["purse"],false);
		_root.heroService.refreshHeroList(content["herolist"].AsArray);
		_root.BagDataInc.analyseArrayDatas(content["itemlist"].AsArray,false);
		// Reset here because analyAttrInfo adds zero changes on top of the current value.
		isInitNum = 0;
		
		string[][] changedData = StringUtil.jsonArr2Str(content["herogrowdata"].AsArray);
		analyAttrInfo(changedData);
		initTrainDanInfo();
		initUserInfo();
	}

	public void Php_18_23(EventData e)
	{
		// The coroutine runs up to its first yield right away, so it lights effects from the
		// previous pass's recordAttrs before analyAttrInfo below overwrites them.
		StartCoroutine("playLiquadAnima");

		JSONNode content = ((JSONNode)e.Data)["content"];
		_root.heroService.refreshHeroList(content["herolist"].AsArray);
		isInitNum = 0;
		
		string[][] changedData = StringUtil.jsonArr2Str(content["herogrowdata"].AsArray);
		analyAttrInfo(changedData);
	}
	
	private void on_ReturnBtn_click()
	{
		_root.MVCManagerInc.del_control("C_HeroPeiYang");
		_root.MVCManagerInc.add_control("C_HeroInfo",new C_HeroInfo());
	}
	
	private void on_TrainBtn_click()
	{
		// The first toggled option sets the mode to "1", "2" or "3"; if none is on, selectMode
		// keeps its last value.
		for(int i=0;i<Viewer.SelectOptions.Length;i++) {
			if(Viewer.SelectOptions[i].value) {
				selectMode = (i+1) + string.Empty;
				break;
			}
		}

		// Mode 1 needs 5 items, mode 2 needs 4 items and 3000 copper, and mode 3 needs 3 items and
		// 5 gold; any shortfall shows a tip and sends nothing.
		if(selectMode == "1") {
			if(trainDanNum<5) {
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(11033));
				return;
			}
		}
		else if(selectMode == "2") {
			if(trainDanNum<4) {
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(11033));
				return;
			}
			if(long.Parse(_root.UserInfo["copper"])<3000) {
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1011));
				return;
			}
		}
		else if(selectMode == "3") {
			if(trainDanNum<3) {
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(11033));
				return;
			}
			if(_root.UserInfo["gold"].AsInt<5) {
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1010));
				return;
			}
		}
		
		send_to_Php_18_22();
	}

	private void on_ReplayBtn_click()
	{
		// When no change is pending, tip 11032 shows instead of a request.
		if(isInitNum==4) {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(11032));
		}
		else {
			send_to_Php_18_23();
		}
	}
	#endregion
	
}
