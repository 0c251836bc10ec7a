/*
 * One row of a reward list that works in two modes. setInfo fills it as a task reward (m_tag 0),
 * which has a level and a progress goal. setScoreRewardInfo fills it as a score reward (m_tag 1).
 * Both map the status strings "inprogress", "completed" and "finished" onto TaskStatus[0], the
 * claim button and TaskStatus[1]. refreshButtonStatus applies the same mapping on its own. A click
 * branches on m_tag: task rewards are checked locally and claimed with request 42-10, and score
 * rewards are passed to M_LimitTuanGou_Gift.send_to_Php_20_3.
 */
using UnityEngine;
using SimpleJSON;

public class RebelBossGiftItem : MonoBehaviour {
	
	public Transform CommonIconTrsf;
	
	public UILabel Name;
	
	public UILabel Desc;
	
	public UILabel Progress;
	
	public MVCEventTrigger GainRewardBtn;
	
	public GameObject[] TaskStatus;
	
	private MainCore _root;
	
	public string m_id;
	
	private int m_level;
	
	private int m_currentProgress;
	
	private int m_completeProgress;
	
	private C_CommonIcon commonIcon;
	
	/// <summary>
	/// -1 means no fill call has run yet. The first call builds commonIcon, and later calls reuse
	/// it.
	/// </summary>
	private int m_index = -1;
	
	/// <summary>
	/// 0 marks a task reward and 1 a score reward; the click handler branches on it.
	/// </summary>
	private int m_tag = 0;
	
	private void Awake()
	{
		GainRewardBtn.onClick.Add(new EventDelegate(this, "on_GainRewardBtn_click", new EventData(this, null)));
		_root = SceneConfig.instance()._root;
	}
	
	public void setInfo(JSONNode jsonData, int index)
	{
		m_tag = 0;
		m_id = jsonData["id"].Value;
		m_level = jsonData["level"].AsInt;
		
		if(m_index == -1)
		{
			commonIcon = new C_CommonIcon();
			commonIcon.Build( this.CommonIconTrsf.gameObject, transform );
		}
		commonIcon.Modeler.setRewardInfoWithoutBgAndName(jsonData["rewarddata"].Value);
		
		m_index = index;
		
		// The name colour comes from the colour the icon model holds after
		// setRewardInfoWithoutBgAndName.
		Name.text = HeroUtil.getTextColorBgStar(commonIcon.Modeler.color) + commonIcon.Modeler.name;
		m_currentProgress = jsonData["count"].AsInt;
		m_completeProgress = jsonData["complete"].AsInt;
		Progress.text = m_currentProgress + "/" + m_completeProgress;
		
		// intro is used as a format string with the goal as argument: a goal of 10 fills {0} with
		// 10.
		Desc.text = string.Format(jsonData["intro"].Value, m_completeProgress);
		
		// Any other status leaves the three objects as they were.
		string status = jsonData["status"].Value;
		if(status == "inprogress")
		{
			TaskStatus[0].SetActive(true);
			TaskStatus[1].SetActive(false);
			GainRewardBtn.gameObject.SetActive(false);
		}else if(status == "completed")
		{
			TaskStatus[0].SetActive(false);
			TaskStatus[1].SetActive(false);
			GainRewardBtn.gameObject.SetActive(true);
		}
		else if(status == "finished")
		{
			TaskStatus[0].SetActive(false);
			TaskStatus[1].SetActive(true);
			GainRewardBtn.gameObject.SetActive(false);
		}
	}
	
	public void refreshButtonStatus(string status)
	{
		if(status == "inprogress")
		{
			TaskStatus[0].SetActive(true);
			GainRewardBtn.gameObject.SetActive(false);
			TaskStatus[1].SetActive(false);
		}else if(status == "completed")
		{
			TaskStatus[0].SetActive(false);
			GainRewardBtn.gameObject.SetActive(true);
			TaskStatus[1].SetActive(false);
		}
		else if(status == "finished")
		{
			TaskStatus[0].SetActive(false);
			GainRewardBtn.gameObject.SetActive(false);
			TaskStatus[1].SetActive(true);
		}
	}
	
	public void setScoreRewardInfo(JSONNode jsonData, int index, int score)
	{
		m_tag = 1;
		m_id = jsonData["id"].Value;
		
		if(m_index == -1)
		{
			commonIcon = new C_CommonIcon();
			commonIcon.Build( this.CommonIconTrsf.gameObject, transform );
		}
		commonIcon.Modeler.setRewardInfoWithoutBgAndName(jsonData["rewarddata"].Value);
		
		m_index = index;
		
		Name.text = HeroUtil.getTextColorBgStar(commonIcon.Modeler.color) + commonIcon.Modeler.name;
		m_completeProgress = jsonData["score"].AsInt;
		// Progress shows the score passed in as the current value, set against the reward's own
		// score goal.
		Progress.text = score + "/" + m_completeProgress;
		
		Desc.text = StringUtil.formatString(11100, m_completeProgress);
		
		// As in setInfo, each known status sets both status objects and the button.
		string status = jsonData["status"].Value;
		if(status == "inprogress")
		{
			TaskStatus[0].SetActive(true);
			TaskStatus[1].SetActive(false);
			GainRewardBtn.gameObject.SetActive(false);
		}else if(status == "completed")
		{
			TaskStatus[0].SetActive(false);
			TaskStatus[1].SetActive(false);
			GainRewardBtn.gameObject.SetActive(true);
		}
		else if(status == "finished")
		{
			TaskStatus[0].SetActive(false);
			TaskStatus[1].SetActive(true);
			GainRewardBtn.gameObject.SetActive(false);
		}
	}
	
	public void SetActive(bool state)
	{
		this.gameObject.SetActive(state);
	}
	
	private void send_to_Php_42_10() {
		JSONClass jn = new JSONClass();
		jn["code"]			= "42-10";
		jn["data"]["invadereward_id"]				= m_id;
		(_root.MVCManagerInc.get_model("C_RebelBoss_Gift") as M_RebelBoss_Gift).keepItemIndex(m_index);
		_root.NetProxyInc.send_to_socket_php(jn, true);
	}
	
	private void on_GainRewardBtn_click()
	{
		if(m_tag == 0)
		{
			// Checks run in order. A level below m_level shows tip 3801, progress short of the
			// goal shows tip 3806, and only then is 42-10 sent.
			if(_root.UserInfo["level"].AsInt < m_level)
			{
				SceneConfig.instance().show_systemTips( _root.getLanguageByCode(3801));
				return;
			}
			
			if(m_currentProgress < m_completeProgress)
			{
				StringUtil.showSystemTip(3806);
				return;
			}
			
			send_to_Php_42_10();
		}else if(m_tag == 1)
		{
			(_root.MVCManagerInc.get_model("C_LimitTuanGou_Gift") as M_LimitTuanGou_Gift).send_to_Php_20_3(m_id);
		}
	}
}
