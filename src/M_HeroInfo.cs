/*
 * Shows one hero's details in a panel and sends the player on to that hero's other screens. init
 * wires the buttons and the listener for the lock reply. SetInfo must run before any click, since
 * it stores markTag, heroInfo, position and backId, which the handlers read to choose the next
 * screen and which panel to hide. SetInfo fills the view from the hero service's JSON and lays out
 * the buttons in setBtns; for heroes of 4 or more stars with a nonzero position it also rebuilds
 * the evolution list. Toggling the lock sends a 18-16 request, and Php_18_16 refreshes the hero
 * and runs SetInfo again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;//StringBuilder添加
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 武将详细介绍model
/// </summary>
public class M_HeroInfo: ModelBase {
	public V_HeroInfo Viewer;
	public C_HeroInfo Controler;

	/// <summary>
	/// Set from objInfo["heroid"] in SetInfo; Forward, Strength and Putdown use it to look up or
	/// act on the hero.
	/// </summary>
	private string backId;
	/// <summary>
	/// Copied from objInfo["position"] and passed to setBtns, where 0 selects the 伙伴 button layout.
	/// </summary>
	private int position;
	
	/// <summary>
	/// The code also uses 4 (another player's squad, read through ViewOtherSquad) and 5 (the 羁绊
	/// buttons in setBtns).
	/// </summary>
	private int markTag; // 1:来自阵型界面 2: 来自武将界面 3:抽出武将预览
	/// <summary>
	/// Holds the position given to setBtns; initHeroEvolutionPanel hides the evolution list when it
	/// is 0.
	/// </summary>
	private int m_heroType;
	private Hero heroInfo;
	/// <summary>
	/// Set through setItemIndex; after a lock change it tells M_Generals which list item to update.
	/// </summary>
	private int m_itemIndex;
	/// <summary>
	/// Holds the evolution item clones so destroyHeroList can remove them before a rebuild, which
	/// keeps repeated SetInfo calls from stacking items.
	/// </summary>
	private List<GameObject> heroEvoluList = new List<GameObject>();
	/// <summary>
	/// Set through setViewOthers. SetInfo and on_close_click call into it when markTag is 4, so it
	/// must be set before that use.
	/// </summary>
	private M_ViewOtherSquad ViewOtherSquad;// 查看别人阵型的model
	private string parentControlName;// 传进来的父界面
	/// <summary>
	/// Read as pedestalColors[stars - 1], so a star count from 1 to 7 picks an entry; for example 3
	/// stars reads index 2.
	/// </summary>
	private string[] pedestalColors = {"a007a", "a007a","a008a","a008", "a009", "a009a", "a009b"};// 不同星级武将，底座不同颜色

	/// <summary>
	/// ReplaceHuoban and Putdown are not wired here; setBtns adds them only when markTag is 5.
	/// </summary>
	public void init() {
		EventCenter.instance().asyn_add(this, "Php_18_16");
		
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		Viewer.ReplaceBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Replace")));
		Viewer.AwakeBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Awake")));
		Viewer.ForwardBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Forward")));
		Viewer.StrengthBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Strength")));
		Viewer.ChangeSkillBtn.onClick.Add(new EventDelegate(this, "on_changeSkill_click", new EventData(this)));
		Viewer.UnlockBtn.onClick.Add(new EventDelegate(this, "on_lock_click", new EventData(this)));
        Viewer.TrainBtn.onClick.Add(new EventDelegate(this, "on_TrainBtn_click", new EventData(this)));
	}
	
	/// <summary>
	/// Each branch opens another controller and then usually deletes C_HeroInfo; markTag decides
	/// which parent screen is hidden.
	/// </summary>
	private void on_click(EventData e) {
		switch (e.Name) {
		case "Replace":
            // From the heroes screen (2), Replace opens the squad screen if that system is open;
            // from any other source it opens C_ChangeHero and hides C_Squad.
            if(markTag == 2){
                if(SceneConfig.instance().checkSystemOpen(SystemType.Squads, true)){
                    _root.MVCManagerInc.add_control_json(_root.MVCConfig["Squad"]);
                }
            }else{
                _root.MVCManagerInc.add_control("C_ChangeHero", new C_ChangeHero());
                _root.MVCManagerInc.hide_control("C_Squad");
                _root.MVCManagerInc.del_control("C_HeroInfo");
            }
			break;
		case "Awake":
            // The awakening controller gets the hero and markTag before this panel is deleted, so
            // it knows where it was opened from.
            if(SceneConfig.instance().checkSystemOpen(ModelLevel.HeroFate, true))
            {
				C_HeroJueXing jueXingControler = new C_HeroJueXing();
				_root.MVCManagerInc.add_control("C_HeroJueXing", jueXingControler);
				jueXingControler.Modeler.setInfo(heroInfo);
				jueXingControler.Modeler.setComingType(this.markTag);
				_root.MVCManagerInc.del_control("C_HeroInfo");
            }
			break;
		case "Forward":
                // A hero below 4 stars is stopped with a tip only when its position is nonzero;
                // position 0 passes this check.
                if(heroInfo.getStars()<4 && heroInfo.getPosition() != 0){
                    SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10628));
                    return;
                }
			
                // An empty forward step stops here with a tip.
                if(heroInfo.getForwardstep() == string.Empty){
                    SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10191));
                    return;
                }
                C_GeneralsAdvanced controler = new C_GeneralsAdvanced();
                _root.MVCManagerInc.add_control("C_GeneralsAdvanced", controler);
                // The hero is looked up again by backId rather than passing heroInfo, so the
                // advance screen gets the service's current entry.
                controler.Modeler.initView(_root.heroService.loadDataByBackId(this.backId), this.markTag);
				if(this.markTag == 1){
					_root.MVCManagerInc.hide_control("C_Squad");
				}else if(this.markTag == 2){
					_root.MVCManagerInc.hide_control("C_Generals");
				}
				_root.MVCManagerInc.hide_control("C_PeopleInfo");
				_root.MVCManagerInc.del_control("C_HeroInfo");
			break;
		case "Strength":
			C_HeroStrength cs = new C_HeroStrength();
			_root.MVCManagerInc.add_control("C_HeroStrength", cs);
			cs.Modeler.setInfo(_root.heroService.loadDataByBackId(backId), markTag);
			if(markTag == 1){
				_root.MVCManagerInc.hide_control("C_Squad");
			}else if(markTag == 2){
				_root.MVCManagerInc.hide_control("C_Generals");
			}
			_root.MVCManagerInc.add_control("C_PeopleInfo", null);
			_root.MVCManagerInc.del_control("C_HeroInfo");
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
			break;
		case "Putdown": // 下阵按钮
            ((_root.MVCManagerInc.get_model("C_Squad") as M_Squad)).jibanPutdown(this.backId);
            _root.MVCManagerInc.del_control("C_HeroInfo");
		break;
        case "ReplaceHuoban":// 替换伙伴
            ( (_root.MVCManagerInc.get_model("C_Squad") as M_Squad)).jibanAdd(heroInfo.getPosition());
            _root.MVCManagerInc.hide_control("C_Squad");
            _root.MVCManagerInc.del_control("C_HeroInfo");
        break;
		}
	}
	
	// 锁定
	private void on_lock_click() {
		// The action is "1" when the hero is unlocked (lockon 0) and "0" otherwise, so each click
		// flips the state; the reply arrives in Php_18_16.
		JSONNode jsonNode = new JSONClass();
		jsonNode["code"] = "18-16";
		jsonNode["data"] = new JSONClass();
		jsonNode["data"]["user_hero_id"] = this.heroInfo.getBackId();
		if(heroInfo.getLockon() == 0){
			jsonNode["data"]["action"] = "1";
		}else{
			jsonNode["data"]["action"] = "0";
		}
		
		_root.NetProxyInc.send_to_socket_php(jsonNode, true);
	}
	
	private void Php_18_16(EventData _v) {
		// A nonzero code leaves the panel as it is. On success the service's hero list is updated
		// first, so reloading heroInfo by its backId gives the new lock state.
		int code = (_v.Data as JSONNode)["code"].AsInt;
		if (code == 0) {
			JSONNode content = (_v.Data as JSONNode)["content"];
			_root.heroService.updateHeroList(content);
			this.heroInfo = _root.heroService.loadDataByBackId(this.heroInfo.getBackId());
			if((_root.MVCManagerInc.get_model("C_Generals")) != null){
				// The generals list is updated only when its model is loaded, using the index
				// given through setItemIndex.
				bool lock_state = this.heroInfo.getLockon()==1;
				( _root.MVCManagerInc.get_model("C_Generals") as M_Generals).setItemLock(lock_state, this.m_itemIndex);
			}
                // Runs SetInfo again with the same markTag, which refreshes the lock label among
                // the other fields.
                SetInfo(this.heroInfo, this.markTag);
		}
	}
	
	//抢功客未开放
	private void on_changeSkill_click() {
		// Only shows the maintenance tip.
		SceneConfig.instance().show_systemTips(StringUtil.maintenanceCode);
	}
	
	
	private void on_close_click() {
		// Source 1 re-adds the squad screen and source 4 shows the other player's squad again;
		// every source ends by deleting this panel.
		if(markTag == 1){
			_root.MVCManagerInc.add_control("C_Squad", null);
        }else if(markTag == 4){
            ViewOtherSquad.Show();
        }
		_root.MVCManagerInc.del_control("C_HeroInfo");
	}
	
	public void Destroy() {
		cleanControls();
		// Frees the textures that SetInfo loaded under the "HeroInfo" group for RoleIcon.
		SceneConfig.instance().ReleaseTexture("HeroInfo");
	}
	
	private void cleanControls() {
	}
	
	
	// 武将详细信息显示
	public void SetInfo(Hero hero, int _markTag) {
        // markTag is stored first because the data source, portrait, buttons and later clicks all
        // depend on it.
        this.markTag = _markTag;// 查看武将方式
		this.heroInfo = hero;

        JSONNode objInfo;
        if( this.markTag == 4){
            // For another player's squad, the bond data is computed against that squad's 羁绊 list
            // and not the player's own.
            objInfo = _root.heroService.getHeroInfoByBackId(this.heroInfo, ViewOtherSquad.getJIBanHeroList());
		}else{
		    objInfo = _root.heroService.getHeroInfoByBackId(this.heroInfo);
		}
		

		
		// A preview (3) uses the hero's own quanjiang picture; the other sources go through
		// HeroIconUtil.
		if(markTag == 3){
			Viewer.RoleIcon.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + hero.getQuanjiangpic2(), "HeroInfo");
		}else{
			// 使用武将全身像
			Viewer.RoleIcon.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + HeroIconUtil.getQuanjiangPicBySelf(hero, _root), "HeroInfo");
		}
		
		if(hero.getPosition() == 0){//判断武将是否还在背包里 ~

			Viewer.CampIconObj.SetActive(false);
		}else{
			if(hero.getNation() != 0){
				// CampIconObjs is indexed by nation - 1, so nation 1 shows element 0; nation 0 or
				// position 0 hides CampIconObj.
				Viewer.CampIconObjs[hero.getNation() - 1].SetActive(true);
			}else{
				Viewer.CampIconObj.SetActive(false);
			}
		}
		Viewer.RoleIcon.MakePixelPerfect();

        int stars = this.heroInfo.getStars();
        // Turns on the first `stars` star objects; with 3 stars, indices 0 to 2.
        for( int i = 0; i < Viewer.stars.Length; i++ ){
            if( i < stars ){
                Viewer.stars[i].active = true;
            }
        }
        Viewer.PedestalPic.spriteName = pedestalColors[stars-1];
        Viewer.StarHeroIconObj.SetActive(false);

		Viewer.StarGrid.Reposition();
		
		Viewer.HeroName.text = _root.getTextColorByStars(hero.getColor()) + ((string)objInfo["heroname"]);
		Viewer.HeroQuality.text = (string)objInfo["heroquality"];
        Viewer.HeroLv.text = (string)objInfo["herolv"];
		// Shows the hero's strength level over the player's own level.
		Viewer.StrengthLv.text = _root.getLanguageByCode(10143) + (string)objInfo["herostrengthlv"] + "/" + (string)_root.UserInfo["level"];
		Viewer.Command.text = (string)objInfo["command"];
		Viewer.Force.text = (string)objInfo["force"];
		Viewer.Wisdom.text = (string)objInfo["wisdom"];
        Viewer.Heath.text = (string)objInfo["heath"];
        Viewer.Attack.text = (string)objInfo["attack"];
        Viewer.Physicaldefense.text = (string)objInfo["physicaldefense"];
        Viewer.Magicaldefense.text = (string)objInfo["magicaldefense"];
		Viewer.Talent.text = (string)objInfo["talent"];
		Viewer.Jiban.text = (string)objInfo["jiban"];
		Viewer.HeroIntro.text = (string)objInfo["herointro"];
		
		Viewer.NormalSkilIntro.text = "[5ad6ff]" + (string)objInfo["normalskillname"] + "  [FFFFFF]" + (string)objInfo["normalskillintro"];
		Viewer.AngrySkilIntro.text = "[5ad6ff]" + (string)objInfo["angryskillname"] + "  [FFFFFF]" + (string)objInfo["angryskillintro"];
		
		// skillHeigth starts at the angry skill label's height and grows by the rampage label plus
		// 10 when that skill exists. For example, with angry 40, rampage 60, normal 30 and
		// fontSize 20, SkillBg is 105 + 110 + 30 - 20 = 225.
		int skillHeigth = Viewer.AngrySkilIntro.height;
		if(hero.getRampageskill() != null){
			Viewer.RampageSkillObj.SetActive(true);
			// The rampage intro is a format string; its {0} placeholder becomes a red color tag.
			Viewer.RampageSkillIntro.text = "[5ad6ff]" + (string)objInfo["rampageskillname"] + "  [FFFFFF]" + String.Format(objInfo["rampageskillintro"].Value, "[FF0000]");
			skillHeigth += Viewer.RampageSkillIntro.height + 10;
		}else{
			Viewer.RampageSkillObj.SetActive(false);
		}
		Viewer.SkillBg.height = 105 + skillHeigth + Viewer.NormalSkilIntro.height - Viewer.NormalSkilIntro.fontSize;



		// Empty bond text hides the whole bond block (the background's parent); otherwise the
		// background is the label height plus 30.
		if(Viewer.Jiban.text == String.Empty){
			Viewer.JibanBg.transform.parent.gameObject.SetActive(false);
		}else{
			skillHeigth = Viewer.Jiban.height;
			Viewer.JibanBg.height = skillHeigth + 30;
		}




		// skillHeigth is reused here for the talent and intro labels, with padding of 45 and 70.
		skillHeigth = Viewer.Talent.height;
		Viewer.TalentBg.height = skillHeigth + 45;
		
		skillHeigth = Viewer.HeroIntro.height;
		Viewer.IntroBg.height = skillHeigth + 70;
		
		if(heroInfo.getLockon() == 0){
			Viewer.UnlockBtnLabel.text = _root.getLanguageByCode(10543);
		}else{
			Viewer.UnlockBtnLabel.text = _root.getLanguageByCode(10544);
		}
		
		// Asks the table to lay out again after the heights above change.
		Viewer.Table.repositionNow = true;
		
		// position and backId come from objInfo, not from the Hero object; setBtns and the click
		// handlers read them.
		position = (objInfo["position"].AsInt);
		backId = ((string)objInfo["heroid"]);
		
		// 显示武将详细界面的按钮
		setBtns(position);


		// setBtns has already run, so m_heroType is current when initHeroEvolutionPanel checks it.
		if(heroInfo.getHeroevolution() != null && heroInfo.getHeroevolution() != String.Empty){
			initHeroEvolutionPanel(hero, objInfo["herolv"].AsInt);
		}
		
	}
	
	public void setItemIndex(int index){
		this.m_itemIndex = index;
	}
	
	
	// 显示武将详细界面的按钮
	private void setBtns(int _heroType) {//heroType=0:伙伴界面进入
        m_heroType = _heroType;
		// Sources above 2 hide the development buttons. Source 3 shows only Confirm, and source 5
		// shows and wires ReplaceHuoban and Putdown.
		if(2 < markTag){// 战报界面， 擒拿阵中, 羁绊界面
			Viewer.ChangeSkillBtn.gameObject.SetActive(false);
			Viewer.ReplaceBtn.gameObject.SetActive(false);
			Viewer.AwakeBtn.gameObject.SetActive(false);
			Viewer.ForwardBtn.gameObject.SetActive(false);
			Viewer.StrengthBtn.gameObject.SetActive(false);
            Viewer.TrainBtn.gameObject.SetActive(false);
			if(markTag == 3){
				Viewer.ConfirmBtn.gameObject.SetActive(true);
                Viewer.TrainBtn.gameObject.SetActive(false);
			}else if(markTag == 5){ // 羁绊界面武将
                Viewer.TrainBtn.gameObject.SetActive(false);
                Viewer.ReplaceHuobanBtn.gameObject.SetActive(true);
                Viewer.PutdownBtn.gameObject.SetActive(true);
                Viewer.ReplaceHuobanBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "ReplaceHuoban")));
                Viewer.PutdownBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Putdown")));
            }
		}else if(markTag == 2){// 武将界面
			Viewer.ForwardBtn.gameObject.SetActive(false);
			Viewer.StrengthBtn.gameObject.SetActive(false);
            if( _heroType == 0 )// 伙伴
            {
                Viewer.ReplaceBtn.transform.parent.localPosition = new Vector3(-109f, 63f, 0f);
                Viewer.ChangeSkillBtn.transform.parent.localPosition = new Vector3(140f, 43f, 0);
                Viewer.AwakeBtn.transform.parent.localPosition = new Vector3(1000, 43f, 0);
				Viewer.TrainBtn.transform.parent.localPosition = new Vector3(140f, 63f, 0f);
            }else{
                Viewer.UnlockBtn.gameObject.SetActive(true);
                Viewer.ChangeSkillBtn.transform.parent.localPosition = new Vector3(1000, 43f, 0);
				Viewer.ReplaceBtn.transform.parent.localPosition = new Vector3(-221f, 63f, 0f);
                Viewer.AwakeBtn.transform.parent.localPosition = new Vector3(-66f, 63f, 0);
				Viewer.UnlockBtn.transform.parent.localPosition = new Vector3(217f, 63f, 0);
				Viewer.TrainBtn.transform.parent.localPosition = new Vector3(66f, 63f, 0);
            }
		}else{
			if(_heroType == 0){
				// 伙伴界里的邀战武将
				Viewer.TrainBtn.transform.parent.localPosition = new Vector3(140f, 63f, 0f);
                Viewer.ChangeSkillBtn.transform.parent.localPosition = new Vector3(80f, 63f, 0f);
                Viewer.ReplaceBtn.transform.parent.localPosition = new Vector3(1000f, 63f, 0f);
                Viewer.AwakeBtn.transform.parent.localPosition = new Vector3(16f, 63f, 0f);
                Viewer.ForwardBtn.transform.parent.localPosition = new Vector3(-135f, 63f, 0f);
                Viewer.StrengthBtn.transform.parent.localPosition = new Vector3(1000f, 63f, 0f);	
			}else{
				Viewer.TrainBtn.transform.parent.localPosition = new Vector3(140f, 63f, 0f);
                Viewer.ChangeSkillBtn.transform.parent.localPosition = new Vector3(1000f, 63f, 0f);
                Viewer.ReplaceBtn.transform.parent.localPosition = new Vector3(-221f, 63f, 0f);
                Viewer.AwakeBtn.transform.parent.localPosition = new Vector3(-90f, 63f, 0f);
                Viewer.ForwardBtn.transform.parent.localPosition = new Vector3(19f, 63f, 0f);
                Viewer.StrengthBtn.transform.parent.localPosition = new Vector3(230f, 63f, 0f);
			}
		}
	}

    /// <summary>
    /// Must be called before SetInfo with markTag 4.
    /// </summary>
    public void setViewOthers(M_ViewOtherSquad _modeler){
        ViewOtherSquad = _modeler;
	}


    // 按钮下的点击函数
    private void on_TrainBtn_click()
    {
        // Training needs 5 stars and the HeroPeiYang unlock. This panel is only hidden, not
        // deleted, so it stays available under the training screen.
        if(heroInfo.getStars() < 5){
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(11028));
        }else{
            if(SceneConfig.instance().checkSystemOpen(ModelLevel.HeroPeiYang, true)){
                EventCenter.instance().asyn_send(this, "checkNextNode", null);
                C_HeroPeiYang m_C_HeroPeiYang = new C_HeroPeiYang();
                _root.MVCManagerInc.add_control("C_HeroPeiYang", m_C_HeroPeiYang );
                m_C_HeroPeiYang.Modeler.setInfo(heroInfo);
                _root.MVCManagerInc.hide_control("C_HeroInfo");
            }
        }   
    }
	


	private void initHeroEvolutionPanel(Hero hero, int heroLv){
		
		// Shown only for 4 or more stars with a nonzero position.
		if(hero.getStars() >= 4 && m_heroType != 0){//羁绊界面不显示, 4星或以上
			Viewer.HeroEvolutionPanel.SetActive(true);
			
			// Old items are destroyed first so that a refresh replaces the list instead of
			// appending to it.
			destroyHeroList();
			ArrayList evoStrs = hero.getHeroEvolutionList();
			foreach(string[] evoStr in evoStrs){
				Transform trsf = UnityEngine.Object.Instantiate(Viewer.HeroEvolutionTrsf) as Transform;
				trsf.parent = Viewer.HeroEvoGrid.transform;
				trsf.localPosition = Vector3.zero;
				trsf.localScale = Vector3.one;
				
				heroEvoluList.Add(trsf.gameObject);
				
				HeroEvolutionItem item = trsf.GetComponent<HeroEvolutionItem>();
				// Each item gets one parsed evolution entry and the hero level, taken from
				// objInfo.
				item.setInfo(evoStr, heroLv);
			}
			StartCoroutine(resetHeroEvoGrid());
		}else{
			Viewer.HeroEvolutionPanel.SetActive(false);
		}
	}
	
	
	private IEnumerator resetHeroEvoGrid(){
		// The grid layout, panel placement and scroll reset run after a 0.01 s wait instead of in
		// the frame the items were created.
		yield return new WaitForSeconds(0.01f);
		Viewer.HeroEvoGrid.Reposition();
		Viewer.HeroEvolutionPanel.transform.localPosition = new Vector3(480f, -7f, 0f);
		Viewer.ScrollView.ResetPosition();
	}
	
	private void destroyHeroList(){
		foreach(GameObject obj in heroEvoluList){
			UnityEngine.Object.Destroy(obj);
		}
		heroEvoluList.Clear();
	}

}
