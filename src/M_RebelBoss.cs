/*
 * Runs the rebel-boss main screen. init wires the buttons and event handlers, then sends a 42-1
 * request; the reply reaches Php_42_1, which keeps the content and calls initView. initView fills
 * the top stats and checks whether any invade entry belongs to the current user. If one does, it
 * builds the BossInfo list and shows one centered boss card. Previous and Next move bossIndex
 * through the list, wrapping at both ends, slide a new card in and destroy the old one. A
 * countdown that runs once a second on escapeRemainTime marks the centered card as escaped when it
 * reaches zero, and M_RebelBoss_Boss reads that public value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using SimpleJSON;

public class M_RebelBoss : ModelBase {

	public C_RebelBoss Controler;
	public V_RebelBoss Viewer;

	private Transform middleBoss;
	private Transform leftBoss;
	private Transform rightBoss;

	/// <summary>
	/// Rebuilt from invadelist on each 42-1 reply; bossIndex and m_index are positions in this
	/// list.
	/// </summary>
	private List<BossInfo> m_bossList;

	/// <summary>
	/// Index of the boss on the center card. showRebelBossInfo sets it, and paging moves it with
	/// wrap-around.
	/// </summary>
	private int bossIndex;
	/// <summary>
	/// Set in initView when an invade entry's user_id matches the current user; it decides whether
	/// boss cards are built at all.
	/// </summary>
	private bool isHasSelfBoss = false;

	/// <summary>
	/// Set together with m_index by setFightRecomeData. When true, initView restores the card at
	/// m_index instead of starting at index 0.
	/// </summary>
	public bool isFightRecome = false;
	
	private int m_index;

	private JSONNode m_contentData;
	private JSONArray m_invadeList;
	private JSONNode m_userInvadeData;


	/// <summary>
	/// Seconds left before the centered boss escapes. It is reloaded from that boss's BossInfo
	/// whenever the center card changes, and finishRemainTime decrements it.
	/// </summary>
	public int escapeRemainTime;

	public void init() {
		// Each EventDelegate finds its handler by the method-name string, so renaming a handler
		// means changing the string here too.
		Viewer.BattleRewardBtn.onClick.Add (new EventDelegate (this, "on_BattleRewardBtn_click", new EventData (this)));
		Viewer.BattleShopBtn.onClick.Add (new EventDelegate (this, "on_BattleShopBtn_click", new EventData (this)));
		Viewer.ReturnBtn.onClick.Add (new EventDelegate (this, "on_ReturnBtn_click", new EventData (this)));
		Viewer.ExplainBtn.onClick.Add (new EventDelegate (this, "on_ExplainBtn_click", new EventData (this)));
		Viewer.GotoBattleBtn.onClick.Add (new EventDelegate (this, "on_GotoBattleBtn_click", new EventData (this)));
		Viewer.RankBtn.onClick.Add (new EventDelegate (this, "on_RankBtn_click", new EventData (this)));
		// Both explain-panel close buttons share one handler.
		Viewer.ExplainCloseBtn_Top.onClick.Add (new EventDelegate (this, "on_ExplainCloseBtn_click", new EventData (this)));
		Viewer.ExplainCloseBtn_Bottom.onClick.Add (new EventDelegate (this, "on_ExplainCloseBtn_click", new EventData (this)));
		Viewer.PreviousBtn.onClick.Add (new EventDelegate (this, "on_PreviousBtn_click", new EventData (this)));
		Viewer.NextBtn.onClick.Add (new EventDelegate (this, "on_NextBtn_click", new EventData (this)));

		// Every name added here has a matching remove in Destroy; keep the two lists in step.
		EventCenter.instance().asyn_add(this,"Php_42_1");
		EventCenter.instance().asyn_add(this,"Php_42_8");
		EventCenter.instance().asyn_add(this, "Php_42_9");

		m_bossList = new List<BossInfo>();

		// Comes after m_bossList is created, because the reply path fills that list.
		send_to_Php_42_1();	//initData
	}
	
	public void Destroy() {
		EventCenter.instance().remove(this,"Php_42_1");
		EventCenter.instance().remove(this,"Php_42_8");
		EventCenter.instance().remove(this,"Php_42_9");

		// Frees the textures held under the BossIcon key.
		SceneConfig.instance().ReleaseTexture("BossIcon");
	}

	private void initView() {
		// The parsed parts are also kept in fields, because initBossInfo reads m_userInvadeData
		// for the challenge count.
		JSONArray invadeList = m_contentData["invadelist"] as JSONArray;
		JSONNode userInvadeData = m_contentData["userinvadedata"];

		m_invadeList = invadeList;
		m_userInvadeData = userInvadeData;

		setTopDetailInfo (userInvadeData);

		string selfId = _root.UserInfo["id"].Value;
		// Stops at the first entry owned by the current user; only whether one exists matters, and
		// the whole list is still shown.
		foreach (JSONNode invadeInfo in invadeList) {
			if(invadeInfo["user_id"].Value == selfId) {
				Viewer.HasFoundObj.SetActive(true);
				Viewer.NoFoundObj.SetActive(false);
				isHasSelfBoss = true;

				break;
			}
		}
		if (!isHasSelfBoss) {
			Viewer.HasFoundObj.SetActive(false);
			Viewer.NoFoundObj.SetActive(true);
		} else {
			//请求数据的回调   初始化中心的boss
			initBossInfo(invadeList);
			// Slot 1 is the center, because instantiateHero computes x = -500 + 500 * 1 = 0.
			middleBoss = instantiateHero(1);

			// On return from a fight, the card at the stored m_index is restored, and
			// showRebelBossInfo also calls that card's attack-button handler.
			if(isFightRecome) {
				middleBossState(this.m_index);
				showRebelBossInfo(this.m_index);
			}else {	//首次认知的boss 逃跑就立即开始逃跑倒计时
				// On a fresh entry the first boss is shown and its escape countdown starts at
				// once.
				middleBossState(0);
				initBossInfo(0, middleBoss);
			}
		}

		// The battle-reward red dot depends on invaderewardlist in the same reply.
		refreshBattleRedDot (m_contentData["invaderewardlist"] as JSONArray);
	}
	
	/// <summary>
	/// 刷新玩家信息.
	/// </summary>
	public void RefreshUserInfo() {
		JSONNode userInfo = _root.UserInfo;
		Viewer.FightValue.text = userInfo["strength"].Value;
		Viewer.CopperValue.text = StringUtil.copperTranslate(userInfo["copper"].Value);
		Viewer.GoldValue.text = userInfo["gold"].Value;
	}

	/// <summary>
	/// 中心boss的样子
	/// </summary>
	/// <param name="index">Index.</param>
	private void middleBossState(int index) {
		// The countdown value is loaded before the branch. A dead boss (remainHp 0) cancels any
		// running timer and gets the death mark; a boss with remainHp 120 starts the countdown.
		escapeRemainTime = m_bossList[index].remainescapeseconds;
		if(m_bossList[index].remainHp <= 0) {
			CancelInvoke ("finishRemainTime");
			setBossDeathTip();
		}else {
			setEscapeTime();
		}
	}

	public void setTopDetailInfo(JSONNode userInvadeData) {
		RefreshUserInfo ();
		// Total exploit is followed by language string 10084, with $X$ replaced by
		// fightgesteranking.
		Viewer.TotalExploit.text = userInvadeData ["totalgeste"].Value + "（ " + _root.getLanguageByCode(10084).Replace ("$X$", userInvadeData ["fightgesteranking"].Value) + " ）";
		Viewer.HighestHarm.text = userInvadeData ["topdamage"].Value;
		Viewer.BattleValue.text = userInvadeData ["fightgeste"].Value;
	}

	/// <summary>
	/// 展示反贼boss的信息.
	/// </summary>
	public void showRebelBossInfo(int index) {
		// Recorded so that later paging continues from this boss.
		this.bossIndex = index;

		RebelBossHeroItem item = middleBoss.GetComponent<RebelBossHeroItem> ();
		item.setInfo(m_bossList[index], index);
		item.on_AtkBossBtn_click();
	}

	/// <summary>
	/// Takes effect only if called before the 42-1 reply reaches initView.
	/// </summary>
	public void setFightRecomeData(bool isFight, int index) {
		this.isFightRecome = isFight;
		this.m_index = index;
	}

	private void setEscapeTime() {
		// Cancelling first keeps a single repeating timer alive; without it, paging would stack
		// timers and count down several times a second.
		CancelInvoke ("finishRemainTime");
		// The first tick runs at once (delay 0), then once every second.
		InvokeRepeating ("finishRemainTime", 0f, 1f);
	}

	private void finishRemainTime() {
		// Example: starting at 2, the ticks at 0 s and 1 s take it to 1 and then 0, and the tick
		// at 2 s cancels the timer and marks the card escaped.
		if (escapeRemainTime > 0) {
			escapeRemainTime --;
		} else {
			CancelInvoke ("finishRemainTime");
			setBossEscapeTip();
		}
	}

	public void refreshBattleRedDot (JSONArray jsonArray) {
		// Cleared first, so an empty list, or one with no completed entry, leaves the dot hidden;
		// one completed reward is enough to light it.
		Viewer.BattleRedDot.SetActive (false);

		foreach (JSONNode info in jsonArray) {
			if(info["status"].Value == "completed") {
				Viewer.BattleRedDot.SetActive(true);
				break;
			}
		}
	}

	/// <summary>
	/// 初始化boss列表.
	/// </summary>
	/// <param name="bossData">Boss data.</param>
	private void initBossInfo(JSONArray bossData) {
		if (m_bossList != null) {
			m_bossList.Clear();
		}
		
		foreach (JSONNode info in bossData) {
			// Each entry's point_id finds an sg_point row, whose headicon keys the sg_hero row
			// that supplies the name, picture and stars.
			JSONNode pointData = _root.getData ("sg_point",info["point_id"].Value);
			JSONNode heroData = _root.getData ("sg_hero",pointData["headicon"].Value);

			BossInfo boss = new BossInfo();
			boss.id = info["id"].Value;
			boss.name = heroData["name"].Value;
			boss.textureName = heroData["quanjiangpic"].Value;
			boss.stars = heroData["stars"].AsInt;
			boss.foundByName = info["userinfo"]["nickname"].Value;
			boss.level = info["level"].Value;
			// The JSON key "difficultu" is read exactly as spelled.
			boss.difficulty = info["difficultu"].AsInt;
			boss.totalHp = info["totalhp"].AsInt;
			boss.remainHp = info["remainhp"].AsInt;
			boss.gender = info["userinfo"]["gender"].AsInt;
			// The challenge count comes from the user's data rather than the boss entry, so every
			// BossInfo gets the same fighttoken value at build time.
			boss.remainChllgeTimes = m_userInvadeData["fighttoken"].AsInt;
			boss.isShare = info["isshare"].AsInt;
			boss.status = info["status"].Value;
			boss.remainescapeseconds = info["remainescapeseconds"].AsInt;
			
			m_bossList.Add(boss);
		}
	}

	private Transform instantiateHero(int index) {
		Transform heroItem = Instantiate (this.Viewer.RebelBossHeroItemTrsf) as Transform;
		heroItem.parent = Viewer.BossPosParent;
		// Slots: index 0 gives x -500, index 1 gives 0 and index 2 gives 500. Paging slides cards
		// between these positions.
		heroItem.localPosition = new Vector3 (-500 + 500 * index, 0, 0);
		heroItem.localScale = Vector3.one;

		return heroItem;
	}

	/// <summary>
	/// Binds one list entry to a given card.
	/// </summary>
	private void initBossInfo(int index, Transform hero) {
		RebelBossHeroItem heroItemScript = hero.GetComponent<RebelBossHeroItem> ();
		heroItemScript.setInfo (m_bossList[index], index);
	}

	private IEnumerator destroyHero(GameObject go) {
		// The 0.2 s wait matches the 0.2 s slide tweens, so the old card is removed after it has
		// moved off.
		yield return new WaitForSeconds (0.2f);
		Destroy (go);
	}
	
	//boss逃跑提示
	public void setBossEscapeTip() {
		// Acts on whichever card middleBoss points to at the time of the call.
		RebelBossHeroItem script = middleBoss.GetComponent<RebelBossHeroItem>();
		script.BossIcon.color = Color.blue;
		script.BossEscape.SetActive(true);
		script.AtkBossBtn.enabled = false;
	}

	public void setBossDeathTip() {
		RebelBossHeroItem script = middleBoss.GetComponent<RebelBossHeroItem>();
		script.BossIcon.color = Color.blue;
		script.BossDeath.SetActive(true);
		script.AtkBossBtn.enabled = false;
	}
/////////////////////////////事件接收//////////////////////////////

	public void Php_42_1(EventData e) {
		// Only the content subtree is kept, and initView reads from it.
		JSONNode contentData = e.Data as JSONNode;
		m_contentData = contentData["content"];

		initView ();
	}


/////////////////////////////socket发送////////////////////////////
	private void send_to_Php_42_1 () {

		JSONNode data = new JSONClass ();
		data ["code"] = "42-1";
		// This request carries no payload.
		data ["data"] = string.Empty;
		
		_root.NetProxyInc.send_to_socket_php (data);
	}

/////////////////////////////按钮事件/////////////////////////////
	// >>> 返回按钮
	private void on_ReturnBtn_click () {
		// Back swaps this control for the activity screen.
		_root.MVCManagerInc.del_control ("C_RebelBoss");
		_root.MVCManagerInc.add_control ("C_Activity", new C_Activity ());
	}

	// >>> 战功奖励按钮
	private void on_BattleRewardBtn_click () {
		C_RebelBoss_Gift gift = new C_RebelBoss_Gift ();
		_root.MVCManagerInc.add_control ("C_RebelBoss_Gift", gift);
	}
	
	// >>> 战功商店按钮
	private void on_BattleShopBtn_click () {
		C_RebelBoss_Shop shop = new C_RebelBoss_Shop (); 
		_root.MVCManagerInc.add_control ("C_RebelBoss_Shop", shop);
	}
	
	// >>> 排行按钮
	private void on_RankBtn_click () {
		C_RebelBoss_Rank rank = new C_RebelBoss_Rank ();
		_root.MVCManagerInc.add_control ("C_RebelBoss_Rank",rank);
	}
	
	// >>> 玩法说明
	private void on_ExplainBtn_click () {
		Viewer.ExplainPanel.SetActive (true);
	}

	// >>> 玩法说明的关闭按钮
	private void on_ExplainCloseBtn_click () {
		Viewer.ExplainPanel.SetActive (false);
	}
	
	// >>> 找反贼挑战按钮
	private void on_GotoBattleBtn_click () {
		M_Duplicate duplicate = _root.MVCManagerInc.get_model ("C_Duplicate") as M_Duplicate;
		// If a duplicate model already exists and its view object is not named "V_Duplicate", that
		// view is destroyed and tab 1 is selected before the screen is reopened.
		if (duplicate != null && duplicate.Controler.ViewerGameObj.name != "V_Duplicate") {
			Destroy (duplicate.Controler.ViewerGameObj);
			duplicate.setInitSelectTab(1);
			duplicate.initTabList(1);
		}
		
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Duplicate"], false);

		// The checkNextNode event is sent after the duplicate screen is opened.
		EventCenter.instance().asyn_send(this,"checkNextNode", null);
	}

	// >>> 左一页
	private void on_PreviousBtn_click() {
		// Wraps around: with 3 bosses, index 0 becomes 2.
		if(bossIndex == 0) {
			bossIndex = m_bossList.Count - 1;
		}else {
			bossIndex --;
		}

		// The new card starts in the right slot (x 500) and slides to center while the old card
		// slides left to x -500.
		rightBoss = instantiateHero(2);
		initBossInfo(bossIndex, rightBoss);
		
		TweenPosition.Begin(middleBoss.gameObject, 0.2f, new Vector3(-500, 0, 0));
		TweenPosition.Begin(rightBoss.gameObject, 0.2f, new Vector3(0, 0, 0));
		StartCoroutine (destroyHero (middleBoss.gameObject));

		// middleBoss must be reassigned before middleBossState runs, because the death and escape
		// tips act on middleBoss.
		middleBoss = rightBoss;
		middleBossState(bossIndex);
	}

	// >>> 右一页
	private void on_NextBtn_click() {
		// Wraps around: the last index becomes 0; the new card comes in from the left slot (x
		// -500) while the old card slides right.
		if(bossIndex == m_bossList.Count - 1) {
			bossIndex = 0;
		}else {
			bossIndex ++;
		}

		leftBoss = instantiateHero(0);
		initBossInfo(bossIndex, leftBoss);

		TweenPosition.Begin(middleBoss.gameObject, 0.2f, new Vector3(500, 0, 0));
		TweenPosition.Begin(leftBoss.gameObject, 0.2f, new Vector3(0, 0, 0));
		StartCoroutine (destroyHero (middleBoss.gameObject));

		middleBoss = leftBoss;
		middleBossState(bossIndex);
	}
}
