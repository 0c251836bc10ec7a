/*
 * Shows the attack panel for the single BossInfo handed over by setInfo. It draws the icon, a
 * difficulty-colored name, the HP bar and the challenge count, plus either a death state or a
 * countdown that runs once a second. The countdown starts from M_RebelBoss's escapeRemainTime when
 * that model exists, and Destroy writes the remaining seconds back into the BossInfo. The attack
 * buttons send 42-2 through the battle proxy with type "1" or "2". The add-challenge button opens
 * a goods-use popup whose confirm sends 42-4, and the reply updates the bag, the purse and the
 * shown count. Escape and death states are copied onto the main screen's center card.
 */
using UnityEngine;
using System.Collections.Generic;

using SimpleJSON;

public class M_RebelBoss_Boss : ModelBase {
	
	public C_RebelBoss_Boss Controler=null;
	public V_RebelBoss_Boss Viewer=null;

	/// <summary>
	/// Set by setInfo, which must run before any button handler or Destroy uses it.
	/// </summary>
	private BossInfo m_bossInfo;
	/// <summary>
	/// Remaining seconds shown on this panel; bossEscapeRemainTime decrements it.
	/// </summary>
	private int escapeTime;

	/// <summary>
	/// Sent as bossindex in the 42-2 attack request.
	/// </summary>
	private int m_index;

	/// <summary>
	/// Bag item id looked up when adding challenges.
	/// </summary>
	private int ChallengeToken = 60020;		// 挑战令id

	public void init() {
		Viewer.CloseBtn.onClick.Add (new EventDelegate (this, "on_CloseBtn_click", new EventData (this)));
		Viewer.LineupBtn.onClick.Add (new EventDelegate (this, "on_LineupBtn_click", new EventData (this)));
		Viewer.AddChllgeTimesBtn.onClick.Add (new EventDelegate (this, "on_AddChllgeTimesBtn_click", new EventData (this)));
		// The EventData name "1" or "2" becomes the attack type that on_AtkBossBtn_click sends in
		// 42-2.
		Viewer.NormalAtkBtn.onClick.Add (new EventDelegate (this, "on_AtkBossBtn_click", new EventData (this, "1")));
		Viewer.HoleAtkBtn.onClick.Add (new EventDelegate (this, "on_AtkBossBtn_click", new EventData (this, "2")));

		EventCenter.instance().asyn_add(this,"Php_42_3");
		EventCenter.instance().asyn_add(this, "Php_42_4");
	}
	
	public void Destroy() {
		EventCenter.instance().remove(this,"Php_42_3");
		EventCenter.instance().remove(this, "Php_42_4");

		SceneConfig.instance().ReleaseTexture("AtkBossPanel");
		// Saves the remaining seconds into the BossInfo. initView starts from that value when the
		// main rebel-boss model is not present.
		m_bossInfo.remainescapeseconds = escapeTime;
	}

	public void setInfo(BossInfo bossInfo, int index) {
		this.m_bossInfo = bossInfo;
		this.m_index = index;
		initView ();
	}

	private void initView() {
		Viewer.BossIcon.mainTexture = SceneConfig.instance ().LoadTexture ("DialogHead/" + m_bossInfo.textureName, "AtkBossPanel");
		Viewer.BossIcon.MakePixelPerfect ();
		Viewer.BossIcon.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);

		int difficultuLv = m_bossInfo.difficulty;
		// The name color uses difficulty + 3 (difficulty 2 uses the 5-star color), followed by the
		// difficulty label and the hero name.
		Viewer.BossName.text = _root.getTextColorByStars (difficultuLv + 3) + StringUtil.getRebelBossDiffLv(difficultuLv) + m_bossInfo.name;
		Viewer.BossLevel.text = m_bossInfo.level;
		
		// For a dead boss no countdown starts, the time shows zeros, and the main screen's card is
		// also marked dead.
		if (m_bossInfo.remainHp <= 0) {
			Viewer.BossDeathTip.SetActive(true);
			Viewer.BossIcon.color = Color.blue;
			Viewer.RunAwayTime.text = "00:00:00";
			(_root.MVCManagerInc.get_model("C_RebelBoss") as M_RebelBoss).setBossDeathTip();
		}else {
			// Uses the main screen's running countdown, so both panels show the same time, and
			// copies it into the BossInfo.
			if(_root.MVCManagerInc.get_model ("C_RebelBoss") != null) {
				escapeTime = (_root.MVCManagerInc.get_model ("C_RebelBoss") as M_RebelBoss).escapeRemainTime;
				m_bossInfo.remainescapeseconds = escapeTime;
			}else {
				escapeTime = m_bossInfo.remainescapeseconds;
			}
			
			setEscapeTime();
		}

		Viewer.LifeValue.text = m_bossInfo.remainHp + " / " + m_bossInfo.totalHp;
		setLifeProgressBar ();

		// A maximum of 10 challenges is written out here, in the popup limit and in the confirm
		// check.
		Viewer.ChallengeTimes.text = m_bossInfo.remainChllgeTimes + " / 10";
	}

	private void setLifeProgressBar() {
		// Takes the widget's current width as the full bar. Example: width 400 with 300 of 1200 HP
		// gives 0.25 * 400 = 100. Widths of 38 or less switch the sprite to Simple type.
		int barNum = Viewer.LifeProgressPic.width;
		int lifeNum = (int)(m_bossInfo.remainHp / (float)m_bossInfo.totalHp * barNum);
		
		if (lifeNum <= 38)	Viewer.LifeProgressPic.type = UIBasicSprite.Type.Simple;
		Viewer.LifeProgressPic.width = lifeNum;
	}
	
	private void setEscapeTime() {
		// Cancelling before restarting keeps only one timer running.
		CancelInvoke ("bossEscapeRemainTime");
		InvokeRepeating ("bossEscapeRemainTime", 0f, 1f);
	}
	
	private void bossEscapeRemainTime() {
		// Decrements before displaying: starting at 2, it shows 1 and then 0, and the next tick
		// shows zeros and plays the escape state.
		if (escapeTime > 0) {
			escapeTime --;
			Viewer.RunAwayTime.text = StringUtil.getFormatTime(escapeTime);
		} else {
			CancelInvoke ("bossEscapeRemainTime");
			Viewer.RunAwayTime.text = "00:00:00";
			bossEscapeAnimation();
		}
	}
	
	//boss逃跑提示
	private void bossEscapeAnimation () {
		Viewer.BossIcon.color = Color.blue;
		Viewer.BossEscapeTip.SetActive(true);

		(_root.MVCManagerInc.get_model("C_RebelBoss") as M_RebelBoss).setBossEscapeTip();
	}

	// (1) 挑战次数不足的弹出面板
	private void showGoodUsePropPanel(Goods good) {
		Transform goodUsePropPanel = Instantiate (this.Viewer.GoodUsePropPanel) as Transform;
		goodUsePropPanel.parent = Viewer.PanelParent;
		goodUsePropPanel.localPosition = Vector3.zero;
		goodUsePropPanel.localScale = Vector3.one;

		C_UseGoodsPop uP = new C_UseGoodsPop ();
		uP.Build (goodUsePropPanel.gameObject, this.transform);

		uP.Modeler.setInfo (good);
		// The maximum use count is 10 minus the current challenges; with 7 left, up to 3 tokens
		// can be used.
		uP.Modeler.setMaxUseNums (10 - m_bossInfo.remainChllgeTimes, good.getCount (), 1);

		// The popup calls goodUsePropPanelConfirm back with the chosen count.
		uP.Modeler.rebelBossConfirm = new M_UseGoodsPop.RebelBossConfirm (goodUsePropPanelConfirm);

		_root.MVCManagerInc.add_control ("C_UseGoodsPop", uP);
	}

	//(1)弹出面板上后两按钮的监听
	public void goodUsePropPanelConfirm(int useCout) {
		// Example: 8 challenges plus 3 tokens makes 11, which is over 10, so tip 11053 is shown
		// and nothing is sent.
		if(m_bossInfo.remainChllgeTimes + useCout > 10) {
			SceneConfig.instance().show_systemTips (_root.getLanguageByCode(11053));
		}else {
			send_to_Php_42_4 (useCout);
		}
	}

/////////////////////////////事件接收//////////////////////////////

	// 挑战boss返回
	public void Php_42_3(EventData e) {
		// Only code 0 is handled; it shows tip 11057.
		int code = (e.Data as JSONNode)["code"].AsInt;
		if(code == 0) {
			SceneConfig.instance().show_systemTips (_root.getLanguageByCode(11057));
			return;
		}
	}

	// 加挑战次数
	public void Php_42_4(EventData e) {
		JSONNode contentData = e.Data as JSONNode;
		JSONNode content = contentData["content"];

		// 背包数据
		_root.BagDataInc.analyseArrayDatas (content["itemlist"] as JSONArray, false);
		// 用户相关数据
		_root.RefreshPurse(content["purse"] ,false);

		// The server's count replaces the local value on the BossInfo and in the label.
		int challengeNum = content ["userinvadedata"]["fighttoken"].AsInt;

		m_bossInfo.remainChllgeTimes = challengeNum;
		Viewer.ChallengeTimes.text = challengeNum + " / 10";
	}

/////////////////////////////socket发送////////////////////////////

	// (1) 挑战boss
	private void send_to_Php_42_2 (string type) {
		JSONNode data = new JSONClass ();
		
		data["code"] = "42-2";
		data ["data"] = new JSONClass ();
		
		data["data"]["type"] = type;	// 普攻 or 暴击
		data["data"]["invade_id"] = m_bossInfo.id;
		data["data"]["bossindex"] = m_index.ToString();
		
		// The battle proxy is created on demand, so the send below always has a registered target.
		if (_root.MVCManagerInc.get_model("C_BattleProxy") == null) {
			C_BattleProxy m_BattleProxy = new C_BattleProxy ();
			_root.MVCManagerInc.add_control ("C_BattleProxy",m_BattleProxy);
		}
		
		_root.MVCManagerInc.send("C_BattleProxy","get_data",data);
	}

	// >>> 加挑战次数
	private void send_to_Php_42_4 (int count) {
		JSONNode data = new JSONClass ();
		data ["code"] = "42-4";
		data ["data"] = new JSONClass ();

		data["data"]["count"] = count.ToString();
		
		_root.NetProxyInc.send_to_socket_php (data);
	}
	
/////////////////////////////按钮事件//////////////////////////////

	// >>> 关闭按钮
	private void on_CloseBtn_click () {
		_root.MVCManagerInc.del_control ("C_RebelBoss_Boss");
	}
	
	// >>> 换阵法按钮
	private void on_LineupBtn_click () {
		C_LineUp l = new C_LineUp ();
		_root.MVCManagerInc.add_control ("C_LineUp", l);
		l.Modeler.setCopyBg ();
	}

	// 加挑战次数
	private void on_AddChllgeTimesBtn_click () {
		// Only the first bag stack returned for the token id is checked.
		List<Goods> propGoods = _root.BagDataInc.getGoodsByItemId (ChallengeToken);

		// 挑战次数 > 0  或　　挑战令道具数 ＞0

		if (propGoods != null && propGoods.Count > 0) {	// 如果有道具，弹出使用道具
			if(propGoods[0].getCount() > 0) {
				// The popup also opens at exactly 10 challenges, where its maximum use count works
				// out to 0.
				if(m_bossInfo.remainChllgeTimes <= 10) {	// 大于１０次时不弹出增加挑战次数的面板
					showGoodUsePropPanel(propGoods[0]);
				}else {
					SceneConfig.instance().show_systemTips (_root.getLanguageByCode(11051));	// 挑战次数已经达到上限（否则弹出增加挑战次数面板）
				}
			}else {		// 如果没有道具，弹出提示
				SceneConfig.instance().show_systemTips (_root.getLanguageByCode(11050));	// "当前拥有的道具不足！"
			}
		} else {	// 如果没有道具，弹出提示
			SceneConfig.instance().show_systemTips (_root.getLanguageByCode(11050));	// "当前拥有的道具不足！"
		}
	}

	// 攻击boss (1)
	private void on_AtkBossBtn_click (EventData e) {
		string type = e.Name;
		// For a dead boss, tip 11049 is formatted with the boss name and no request is sent.
		if (m_bossInfo.remainHp <= 0) {		// 如果boss剩余血量为0
			SceneConfig.instance().show_systemTips (string.Format(_root.getLanguageByCode(11049), m_bossInfo.name));
			return ;
		}

		send_to_Php_42_2(type);
	}
}
