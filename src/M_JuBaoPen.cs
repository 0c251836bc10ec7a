/*
 * Drives the JuBaoPen screen around server message 38-28. init sends type "1", and each reply is
 * stored in m_contentData and drawn by initView, which also starts the cooldown countdown and sets
 * the fortune button's state. The fortune button sends type "2" while a remaining count is left,
 * and replies whose tag is not 1 also refresh the purse and open a reward window.
 */
using UnityEngine;
using SimpleJSON;

public class M_JuBaoPen : ModelBase
{
	public	C_JuBaoPen	Controler;
	public	V_JuBaoPen	Viewer;

	private		int			remainTime;
	private		JSONNode	m_contentData;
	private		int			m_remainCount;
	/// <summary>
	/// These texts are built in initView and handed to the popup; they are null before the first
	/// reply.
	/// </summary>
	private		string		accumulateCopper;
	private		string		againCount;

	public void init ()
	{
		Viewer.JuBaoPenBtn.onClick.Add(new EventDelegate(this, "on_JuBaoPenBtn_click", new EventData(this)));
		Viewer.FortuneBtn.onClick.Add(new EventDelegate(this, "on_FortuneBtn_click", new EventData(this)));
		EventCenter.instance().asyn_add(this,"Php_38_28");
		
		send_to_Php_38_28("1");
	}
	
	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_38_28");
	}

	private void initView(int tag)
	{
		accumulateCopper = m_contentData["totalcopper"].Value + _root.getLanguageByCode(10014);
		againCount = m_contentData["needcount"].Value + _root.getLanguageByCode(10255);
		
		Viewer.Desc1.text = StringUtil.formatString(11072,accumulateCopper,againCount); 
		string color1 = "[a40000]" + accumulateCopper + "[-]";
		string color2 = "[a40000]" + againCount + "[-]";
		Viewer.Desc2.text = "[000000]" + StringUtil.formatString(11072,color1,color2) + "[-]";

		m_remainCount = m_contentData["remainnums"].AsInt;
		// initView only ever disables the button; finishOperation enables it again when a cooldown
		// ends.
		if(m_remainCount <= 0) {
			setFortuneBtnStatus(false);
		}
		Viewer.TodayFortuneCount.text = m_contentData["todaynums"].Value + "/" + m_contentData["maxnums"].Value;
		remainTime = m_contentData["remainseconds"].AsInt;
		if(remainTime>0) {
			Viewer.FortuneCoolTime.gameObject.SetActive(true);
			setCoolTime();
			setFortuneBtnStatus(false);
		}

		// A tag of 1 skips the purse refresh and the reward window.
		if(tag!=1) {
			_root.RefreshPurse(m_contentData["purse"],false);
			RewardData rewardData = new RewardData(); 
			rewardData.init(_root,m_contentData["rewards"]);
			showSignInRewardPanel(rewardData);
		}
	}
	
	private void showSignInRewardPanel(RewardData rewardData)
	{
		Transform rewardPanel = Instantiate(Viewer.SignRewardPanelTrsf) as Transform;
		rewardPanel.parent = SceneConfig.instance().NGUIRoot;
		rewardPanel.localPosition = Vector3.zero;
		rewardPanel.localScale = Vector3.one;
		C_RewardWindow _c = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow",_c);
		// The reward window controller is registered before it is built on the new panel.
		_c.Build(rewardPanel.gameObject,transform);
		_c.Modeler.setInfo(rewardData);
	}
	
	private void setCoolTime()
	{
		// Cancelling first keeps repeated replies from stacking timers. The first tick runs at
		// once, so with 3 seconds the label counts down to 2, 1 and then 0, and the fourth tick
		// stops the timer and re-enables the button.
		this.CancelInvoke("finishRemainTime");
		this.InvokeRepeating("finishRemainTime",0f,1f);
	}
	
	private void finishRemainTime()
	{	
		if(remainTime>0) {
			remainTime --;
			Viewer.FortuneCoolTime.text = StringUtil.getFormatTime(remainTime);
		}
		else {
			this.CancelInvoke("finishRemainTime");
			Viewer.FortuneCoolTime.text = "00:00:00";
			finishOperation();
		}
		
	}
	
	private void finishOperation()
	{
		Viewer.FortuneCoolTime.gameObject.SetActive(false);
		setFortuneBtnStatus(true);
	}

	private void setFortuneBtnStatus(bool isActive)
	{
		if(isActive) {
			Viewer.FortuneBtn.GetComponent<UISprite>().color = Color.white;
			Viewer.FortuneBtn.GetComponent<BoxCollider>().enabled = true;
		}
		else {
			Viewer.FortuneBtn.GetComponent<UISprite>().color = Color.blue;
			Viewer.FortuneBtn.GetComponent<BoxCollider>().enabled = false;
		}
	}

	#region Server
	public void Php_38_28(EventData e)
	{
		m_contentData = ((JSONNode)e.Data)["content"];
		initView(m_contentData["tag"].AsInt);
	}
	
	private void send_to_Php_38_28(string type)
	{
		JSONNode node = new JSONClass();
		node["code"] = "38-28";
		node["data"]["type"] = type;
		_root.NetProxyInc.send_to_socket_php(node, true);
	}
	#endregion
	
	#region EventListener
	private void on_JuBaoPenBtn_click()
	{
		C_JuBaoPen_Pop _c = new C_JuBaoPen_Pop();
		_root.MVCManagerInc.add_control("C_JuBaoPen_Pop",_c);
		// Passes the latest reply, which is null until the first 38-28 reply arrives.
		_c.Modeler.setInfo(m_contentData,accumulateCopper,againCount);
	}
	
	private void on_FortuneBtn_click()
	{
		// This is checked against the remaining count from the last reply.
		if(m_remainCount<=0) {
			StringUtil.showSystemTip(11076);
			return;
		}
		send_to_Php_38_28("2");
	}
	#endregion
}
