/*
 * Drives the hero awakening screen. setInfo loads the sg_fate rows for the hero's current and next
 * fate level into m_fateData and m_nextFateData, which the bar, probability and cost steps after
 * it read. A tap, or a held press that repeats, sends an 18-24 request when the owned items cover
 * the cost. Php_18_24 then shows a success panel on an upgrade or a gained-experience tip
 * otherwise, refreshes hero, bag and purse data, and redraws the screen.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_HeroJueXing : ModelBase
{
	public C_HeroJueXing	Controler;
	public V_HeroJueXing	Viewer;

	private Hero m_hero;
	private JSONNode m_fateData;
	private JSONNode m_nextFateData;
	private int ownFateDan,needFateDan;

	/// <summary>
	/// These color tags are picked by the row index found in getFateProbByExp, so the lucky table
	/// may have at most five rows.
	/// </summary>
	private string[] probColors	= new string[] {"[ffffff]","[B7F12D]","[00E6F0]","[F63ECE]","[ED8C0C]"};

	private int m_comingType;

	private int pipeWidth = 567;
	private int oldWidth,oldScore;

	private bool isPressing;
	/// <summary>
	/// pressTime2 measures how long the button has been held, and pressTime measures the time since
	/// the last repeated click.
	/// </summary>
	private float pressTime,pressTime2;

	public void init ()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this)));
		Viewer.AwakeBtn.onPress.Add(new EventDelegate(this, "on_AwakeBtn_press", new EventData(this)));
		Viewer.AwakeBtn.onRelease.Add(new EventDelegate(this, "on_AwakeBtn_release", new EventData(this)));
		
		EventCenter.instance().asyn_add(this,"Php_18_24");
	}

	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_18_24");
		SceneConfig.instance().ReleaseTexture("HeroJueXing");
	}
	
	public void setInfo(Hero hero)
	{
		m_hero = hero;
		Viewer.HeroTexture.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + hero.getQuanjiangpic2(), "HeroJueXing");
		Viewer.HeroTexture.MakePixelPerfect();
		Viewer.HeroName.text = HeroUtil.getTextColorBgStar(hero.getColor()) + hero.getName();
		setUserInfo();
		setHeroFateInfo(hero.getFateLevel());
		Viewer.ExpValue_Totla.text = m_fateData["exp"].Value;
		setFateExpPipe(hero.getFateExp(),false);
		setFateProbInfo();
		// cost is a '|' separated string whose third field is the item count needed, so "x|y|5"
		// gives 5.
		needFateDan = int.Parse(m_fateData["cost"].Value.Split('|')[2]);
		Viewer.CostAwakeDan.text = needFateDan.ToString();
	}

	private void setUserInfo()
	{
		JSONNode UserData = _root.UserInfo;
		Viewer.FightValue.text = UserData["strength"].Value;
		Viewer.CopperValue.text = StringUtil.copperTranslate(UserData["copper"].Value);
		Viewer.GoldValue.text = UserData["gold"].Value;

		// Only the first returned stack of item 60017 counts toward ownFateDan, which is the value
		// compared with the cost.
		List<Goods> list = _root.BagDataInc.getGoodsByItemId(60017);
		if(list!=null && list.Count>0) {
			ownFateDan = list[0].getCount();
			Viewer.CurAwakeDan.text = ownFateDan.ToString();
		}
		else {
			ownFateDan = 0;
			Viewer.CurAwakeDan.text = "0";
		}
	}
	
	private void setHeroFateInfo(string fateLv)
	{
		JSONNode FateDataNode = _root.getData("sg_fate",fateLv);
		// The next row's key is the level plus one, so "3" reads row "4"; the right-hand level
		// label uses next_id instead.
		JSONNode NextFateNode = _root.getData("sg_fate",(int.Parse(fateLv)+1).ToString());
		m_fateData = FateDataNode;
		m_nextFateData = NextFateNode;

		Viewer.AwakeLevel[0].text = StringUtil.formatString(11080,fateLv);
		Viewer.AwakeLevel[1].text = StringUtil.formatString(11080,FateDataNode["next_id"].Value);
		Viewer.AwakeProperty[0].text = calculateFateProperty(FateDataNode["abilitydata"].Value);
		Viewer.AwakeProperty[1].text = calculateFateProperty(NextFateNode["abilitydata"].Value);
		Viewer.SkillAdds[0].text = "+" + FateDataNode["addhurt"].AsInt/100 +"%";
		Viewer.SkillAdds[1].text = "+" + NextFateNode["addhurt"].AsInt/100 + "%";
	}
	
	/// <summary>
	/// Turns rows of [type, value] into lines of the form "name:  +value/100%", joined by newlines
	/// with none after the last; a value of 500 shows as +5%.
	/// </summary>
	private string calculateFateProperty(string addAttr)
	{
		string Attr = string.Empty;
		string[][] arr = StringUtil.str2Array(addAttr);
		string content = "{0}:  +{1}%";
		for(int i=0;i<arr.Length;i++) {
			if(i!=arr.Length-1) {
				Attr += string.Format(content,HeroUtil.getBounsNameByType(int.Parse(arr[i][0])),int.Parse(arr[i][1])/100) + "\n";
			}
			else {
				Attr += string.Format(content,HeroUtil.getBounsNameByType(int.Parse(arr[i][0])),int.Parse(arr[i][1])/100);
			}
		}
		return Attr;
	}

	/// <summary>
	/// The bar width is floor(cur/total*567), so 300 of 1000 gives floor(170.1) = 170. On an
	/// upgrade the bar snaps to 0 and the old width and score are left unchanged.
	/// </summary>
	private void setFateExpPipe(string fateExp,bool isUpgrade) 
	{
		float curExp = float.Parse(fateExp);
		int _totalExp = m_fateData["exp"].AsInt;

		if((int)curExp!=0) {
			Viewer.ExpValue_Cur.GetComponent<NumberChangeAnima>().setInfo(oldScore,(int)curExp);
		}

		if(isUpgrade) {
			Viewer.ExpPipe.width = 0;
		}
		else {
			int w = Mathf.FloorToInt((curExp/_totalExp)*pipeWidth);
			if(w>=pipeWidth) w = pipeWidth;
			Viewer.ExpPipe.GetComponent<ProgressPicChgeAnima>().setInfo(oldWidth,w,false);
			oldWidth = w;
			oldScore = (int)curExp;
		}
	}

	private void setFateProbInfo()
	{
		Viewer.CurProbTxt.text = getFateProbByExp(int.Parse(m_hero.getFateExp()),(string)m_fateData["lucky"]);
	}
	
	/// <summary>
	/// Scans the rows from last to first and returns the first whose threshold in column 0 is at
	/// most exp, colored by its index and using column 2 as text. With thresholds 0, 100 and 300
	/// and an exp of 150, it picks row 1; it returns null if exp is below every threshold.
	/// </summary>
	private string getFateProbByExp(int exp,string probStr)
	{
		string[][] str = StringUtil.str2Array(probStr);
		int num = 0;
		for(int i=str.Length-1;i>=0;i--) {
			num = int.Parse(str[i][0]);
			if(exp>=num) {
				return probColors[i] + str[i][2];
			}
		}
		return null;
	}

	private void showFateSuccessPanel()
	{
		Transform SuccessPanel = Instantiate(Viewer.AdvanceSuccessPanel) as Transform;
		SuccessPanel.parent = Viewer.transform;
		SuccessPanel.localPosition = Vector3.zero;
		SuccessPanel.localScale = Vector3.one;
		HeroAdvanceSuccess HAS = SuccessPanel.GetComponent<HeroAdvanceSuccess>();
		HAS.initFateData(m_hero,_root);
		HAS.onCloseClick = new HeroAdvanceSuccess.OnCloseEvent(resetExpPipe);
	}

	private void showValueAddTips(string text)
	{
		Transform tipPanel = Instantiate(Viewer.FlyTempNoticeTrsf) as Transform;
		tipPanel.parent = Viewer.FlyParent;
		tipPanel.localPosition = Vector3.zero;
		tipPanel.localScale = Vector3.one;
		FlyTempNotice ftn = tipPanel.GetComponent<FlyTempNotice>();
		ftn.setInfo(text,0);
	}

	public void setComingType(int comingType)
	{
		m_comingType = comingType;
	}

	/// <summary>
	/// Hold-to-repeat: once the button has been held for one second, a click fires each time at
	/// least 0.1 s has accumulated, and the counter then restarts at 0.
	/// </summary>
	private void Update()
	{
		if(isPressing) {
			pressTime2 += Time.deltaTime;
			if(pressTime2>=1f) {
				pressTime += Time.deltaTime;
				if(pressTime>=0.1f) {
					pressTime = 0;
					on_AwakeBtn_click();
				}
			}
		}
	}

	#region EventListener
	public void resetExpPipe()
	{
		Viewer.AwakeBtn.GetComponent<BoxCollider>().enabled = true;
		string fateExp = m_hero.getFateExp();
		setFateExpPipe(fateExp,true);
		Viewer.ExpValue_Cur.text = fateExp;
	}

	public void Php_18_24(EventData e)
	{
		JSONNode content = ((JSONNode)e.Data)["content"];
		string upgrade = content["upgrade"].Value;
		// Any value other than "no" counts as an upgrade here: the button is disabled and
		// repeating stops until the success panel closes.
		if(upgrade!="no") {
			Viewer.AwakeBtn.GetComponent<BoxCollider>().enabled = false;
			isPressing = false;
			showFateSuccessPanel();
		}
		else {
			showValueAddTips("[00ff00]" + StringUtil.formatString(11079,content["addexp"].Value));
		}

		_root.heroService.updateHeroList(content);
		_root.BagDataInc.analyseArrayDatas(content["itemlist"].AsArray,false);
		_root.RefreshPurse(content["purse"],false);
		setUserInfo();

		// The hero is reloaded by back id after updateHeroList, so the fate level and experience
		// below come from the reply.
		m_hero = _root.heroService.loadDataByBackId(m_hero.getBackId());
		setHeroFateInfo(m_hero.getFateLevel());
		setFateProbInfo();
		// On "yes" or "direct" the bar is not redrawn here; resetExpPipe does that when the
		// success panel closes.
		if(upgrade=="yes") {
			Viewer.ExpValue_Totla.text = m_fateData["exp"].Value;
		}
		else if(upgrade=="no") {
			setFateExpPipe(m_hero.getFateExp(),false);
		}
		else if(upgrade=="direct") {
			Viewer.ExpValue_Totla.text = m_fateData["exp"].Value;
		}
		needFateDan = int.Parse(m_fateData["cost"].Value.Split('|')[2]);
		Viewer.CostAwakeDan.text = needFateDan.ToString();
	}

	//send info to server
	private void send_to_Php_18_24()
	{
		JSONNode node = new JSONClass();
		node["code"] = "18-24";
		node["data"]["user_hero_id"] = m_hero.getBackId();
		_root.NetProxyInc.send_to_socket_php(node, true);
	}
	
	private void on_CloseBtn_click()
	{
		if(m_comingType == 1) {
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Squad"]);
		}
		_root.MVCManagerInc.del_control("C_HeroJueXing");
	}

	private void on_AwakeBtn_click()
	{
		// Both counts are local copies refreshed by setUserInfo and by each reply, so this check
		// uses the last known values.
		if(needFateDan>ownFateDan) 
		{
			StringUtil.showSystemTip(11081);
			return;
		}
		send_to_Php_18_24();
	}

	private void on_AwakeBtn_press()
	{
		pressTime = 0;
		pressTime2 = 0;
		isPressing = true;
	}

	private void on_AwakeBtn_release()
	{
		// A release before 0.2 s counts as a tap. Holds between 0.2 s and 1 s send nothing, and
		// longer holds have already repeated through Update; pressTime2 > 0 requires at least one
		// frame to have passed.
		if(isPressing && pressTime2>0 && pressTime2<0.2f) {
			on_AwakeBtn_click();
		}
		isPressing = false;
	}
	#endregion
}
