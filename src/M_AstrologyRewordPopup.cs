/*
 * Runs the star reward popup. setInfo reads the level, refresh cost, remaining refreshes, star
 * count and a comma-separated reward list from a server reply, then rebuilds one reward cell per
 * entry. The buttons close the popup, send a claim-all request (code 22-4 with index -1) or start
 * a refresh. A refresh first asks for confirmation in a tip panel, then checks gold before sending
 * 22-5. init must run first, since it creates m_itemList, which holds the live cells so each
 * setInfo can destroy the previous ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_AstrologyRewordPopup : ModelBase
{
	public C_AstrologyRewordPopup Controler = null;
	public V_AstrologyRewordPopup Viewer = null;

	private List<AstrologyRewordPopup> m_itemList = null;

	private int m_refreshCount = 0;
	private int m_refreshGold = 0;
	private int m_curStarCount = 0;

	/// <summary>
	/// Reward cells take their star thresholds from this array by position, so the reward list may
	/// hold at most ten entries.
	/// </summary>
	private string[] NeedStarCountArr = new string[]{"15","30","40","50","65","80","90","100","115","130"};

	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
		Viewer.RefreshBtn.onClick.Add(new EventDelegate(this, "on_RefreshBtn_click", new EventData(this, null)));
		Viewer.RewardUpBtn.onClick.Add(new EventDelegate(this, "on_RewardUpBtn_click", new EventData(this, null)));
		Viewer.OneKeyGetBtn.onClick.Add(new EventDelegate(this, "on_OneKeyGetBtn_click", new EventData(this, null)));

		m_itemList = new List<AstrologyRewordPopup>();
	}

	public void Destroy()
	{

	}

	public void setInfo(JSONNode jsonData)
	{
		int userLevel = _root.UserInfo["level"].AsInt;
		// Below level 50 the reward-up button is shown in place of the refresh button.
		if(userLevel < 50)
		{
			Viewer.RefreshBtnObj.SetActive(false);
			Viewer.RewardUpBtnObj.SetActive(true);
		}
		else
		{
			Viewer.RefreshBtnObj.SetActive(true);
			Viewer.RewardUpBtnObj.SetActive(false);
		}
		
		m_refreshGold = jsonData["refreshrewardgolds"].AsInt;
		Viewer.RefreshGold.text = m_refreshGold.ToString();

		m_refreshCount = jsonData["remainrewardnums"].AsInt;
		Viewer.RefreshRemain.text = _root.getLanguageByCode(10054) + m_refreshCount.ToString();

		m_curStarCount = jsonData["stars"].AsInt;
		Viewer.CurrentStarCount.text = _root.getLanguageByCode(10051) + m_curStarCount.ToString();

		initScrollView(jsonData["rewarddata"].Value.Split(','));
	}

	private void initScrollView(string[] rewards)
	{
		destroyGoodList();

		for (int i = 0; i < rewards.Length; i++) 
		{
			Transform item = Object.Instantiate(Viewer.RewardPopupItemTrsf) as Transform;
			item.parent = Viewer.Grid.transform;
			item.localPosition = Vector3.zero;
			item.localScale = Vector3.one;
			AstrologyRewordPopup goods = item.GetComponent<AstrologyRewordPopup>();
			goods.setInfo(rewards[i],m_curStarCount,NeedStarCountArr[i],i);
			m_itemList.Add(goods);
		}
		
		// The coroutine below waits 0.1 seconds after the new cells are parented before
		// repositioning the grid.
		StartCoroutine("resetPosition");
	}
	
	IEnumerator resetPosition()
	{
		yield return new WaitForSeconds(0.1f);
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
	}
	
	private void destroyGoodList()
	{
		foreach(AstrologyRewordPopup s in m_itemList)
		{
			Destroy(s.gameObject);
		}
		m_itemList.Clear();
	}

	private void on_ConfirmRefresh_click()
	{
		int userGold = _root.UserInfo["gold"].AsInt;
		// Gold is compared with the cost from the last setInfo; too little gold opens the recharge
		// guide instead of sending the refresh.
		if(userGold < m_refreshGold)
		{
			_root.showGuideRecharge();
		}
		else
		{
			send_to_Php_22_5();
		}
	}
	
	//=============发送协议
	public void send_to_Php_22_4(string index)//领取
	{
		JSONClass jsonSend = new JSONClass();
		jsonSend["code"] = "22-4";
		jsonSend["data"]["index"] = index;
		_root.NetProxyInc.send_to_socket_php(jsonSend, true);
	}

	private void send_to_Php_22_5()//刷新
	{
		JSONClass jsonSend = new JSONClass();
		jsonSend["code"] = "22-5";
		jsonSend["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(jsonSend, true);
	}
	//===========事件处理
	private void on_CloseBtn_click()
	{
		_root.MVCManagerInc.del_control("C_AstrologyRewordPopup");
	}
	
	private void on_RefreshBtn_click()
	{
		// With no refreshes left only a tip is shown; otherwise a confirmation panel is spawned
		// under the NGUI root, and its confirm callback runs on_ConfirmRefresh_click.
		if(m_refreshCount <= 0)
		{
			StringUtil.showSystemTip(3843);
		}
		else
		{
			Transform tipPanelTrsf = Object.Instantiate(Viewer.TipPanelTrsf) as Transform;
			tipPanelTrsf.parent = SceneConfig.instance().NGUIRoot;
			tipPanelTrsf.localPosition = Vector3.zero;
			tipPanelTrsf.localScale = Vector3.one;

			TipPanel tipPanel = tipPanelTrsf.GetComponent<TipPanel>();
			tipPanel.init(_root.getLanguageByCode(10059),_root.getLanguageByCode(2222));
			tipPanel.confirm = on_ConfirmRefresh_click;
		}
	}

	private void on_RewardUpBtn_click()
	{
	}
	
	private void on_OneKeyGetBtn_click()
	{
		send_to_Php_22_4("-1");
	}
}
