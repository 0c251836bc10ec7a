/*
 * Model of one growth-screen row in one of three modes, set by whichever setInfo overload fills
 * it: level rows (0), welfare rows (1), and a mode 2 row tied to the C_LimitYouHui model. The row
 * button's click handler acts by mode: a level claim goes back through M_GrowthProject, a welfare
 * claim sends 38-17 type 4, and mode 2 sends 23-4. Button state follows the server status strings
 * inprogress, completed and finished.
 */
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using UnityEngine;
using SimpleJSON;

public class M_GrowthProjectItem : ModelBase
{
	public C_GrowthProjectItem Controler;
	public V_GrowthProjectItem Viewer;
	public bool _isBuy = false;
	private string LvId;
	private int index;
	/// <summary>
	/// Row mode, written only by the setInfo overloads.
	/// </summary>
	private int m_type;
	/// <summary>
	/// Claim threshold: nums in mode 1, needres in mode 2.
	/// </summary>
	private int limitBuy = 0;
	private int currentBuy = 0;
	private string m_id;
	private C_CommonIcon commonIcon;

	public void init()
	{
		Viewer.Button.onClick.Add(new EventDelegate(this, "recieve_on_click"));
	}

	/// <summary>
	/// Level row: stores the purchase flag, index and level, and shows the level and gold amount
	/// inside language-code text.
	/// </summary>
	public void setInfo(JSONNode jsonData,int index,bool isBuy)
	{
		_isBuy = isBuy;
		this.index = index;
		LvId = jsonData["level"].Value;
		m_type = 0;
		string m_level 			= jsonData ["level"].Value;
		Viewer.LevelText1.text 	= m_level + _root.getLanguageByCode (10199);
		string m_gold           = jsonData ["gold"].Value;
		Viewer.LevelText2.text  = _root.getLanguageByCode (10200) + m_level + 
			                      _root.getLanguageByCode (10201) + m_gold + 
			                      _root.getLanguageByCode (10015);
		Viewer.Count.text 		= m_gold;
		
		JSONNode info = _root.UserInfo;
		int level = info["level"].AsInt;
		refreshButton(jsonData["status"].Value);
	}
	

	/// <summary>
	/// In mode 0, an unbought plan only shows a tip; otherwise the parent model gets this row's
	/// level first, so refreshItemList can find the row, and then the claim by index. In mode 1, a
	/// claim is refused while buyers are below the threshold: 50 buyers against nums 100 shows a
	/// tip naming 100.
	/// </summary>
	void recieve_on_click()
	{
		if(m_type == 0)
		{
			if(!_isBuy)
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(3806));
			}
			else
			{
				M_GrowthProject model = _root.MVCManagerInc.get_model("C_GrowthProject") as M_GrowthProject;
				model.setLvId(LvId);
				model.RecieveReward(index.ToString());
			}
		}
		else if(m_type == 1)
		{
			if(currentBuy < limitBuy)
			{
				SceneConfig.instance().show_systemTips(string.Format(_root.getLanguageByCode(3823),limitBuy));
			}
			else
			{
				send_to_Php_38_17();
			}
		}
		else if(m_type == 2)
		{
			send_to_Php_23_4();
		}
	}

	void send_to_Php_38_17()
	{
		JSONClass _data = new JSONClass();
		_data["code"] = "38-17";
		_data["data"]["type"] = "4";
		_data["data"]["index"] = index.ToString();
		_root.NetProxyInc.send_to_socket_php(_data);
	}

	void send_to_Php_23_4()
	{
		JSONClass _data = new JSONClass();
		_data["code"] = "23-4";
		_data["data"]["id"] = m_id;
		_root.NetProxyInc.send_to_socket_php(_data);

		(SceneConfig.instance()._root.MVCManagerInc.get_model ("C_LimitYouHui") as M_LimitYouHui).setWelfareItemId (m_id);
	}

	/// <summary>
	/// Before purchase the button is always greyed and unclickable. After it, inprogress greys and
	/// disables the button, completed restores and enables it, and finished hides it and shows
	/// status picture 1. Other strings change nothing.
	/// </summary>
	public void refreshButton(string status)
	{
		if(_isBuy)
		{
			if(status == "inprogress")
			{
				Viewer.Gray.ChangeGrey();
				Viewer.Button.transform.GetComponent  <BoxCollider>().enabled = false;
			}
			else if(status == "completed")
			{
				Viewer.Gray.ResetColor();
				Viewer.Button.transform.GetComponent <BoxCollider>().enabled = true;
			}
			else if(status == "finished")
			{
				Viewer.Button.gameObject.SetActive(false);
				Viewer.ButtonStatusPic[1].SetActive(true);
			}
		}
		else
		{
			Viewer.Gray.ChangeGrey();
			Viewer.Button.transform.GetComponent  <BoxCollider>().enabled = false;
		}
	}

	/// <summary>
	/// Welfare row: swaps the fund icon for the welfare icon, builds a C_CommonIcon from the
	/// rewarddata string, and takes the threshold from nums.
	/// </summary>
	public void setInfo(JSONNode jsonData,int currentBuy,int index)
	{
		m_type = 1;
		this.index = index;

		this.currentBuy = currentBuy;
		Viewer.FundIconObj.SetActive(false);
		Viewer.WelfareIconObj.SetActive(true);
		string rewardData = jsonData["rewarddata"].Value;
		commonIcon = new C_CommonIcon();
		commonIcon.Build(Viewer.CommonIconTrsf.gameObject,transform);
		commonIcon.Modeler.setRewardInfo(rewardData);

		limitBuy = jsonData["nums"].AsInt;
		Viewer.LevelText2.text = string.Format(_root.getLanguageByCode(3822),limitBuy);
		refreshButtonStatus(jsonData["status"].Value);
	}

	public void setInfo(JSONNode jsonData)
	{
		m_type = 2;
		Viewer.FundIconObj.SetActive(false);
		Viewer.WelfareIconObj.SetActive(true);
		string rewardData = jsonData["reward"].Value;
		// The icon is built only while m_id is still null, so later calls reuse it; m_id is set
		// just below.
		if(m_id == null)
		{
			commonIcon = new C_CommonIcon();
			commonIcon.Build(Viewer.CommonIconTrsf.gameObject,transform);
		}
		commonIcon.Modeler.setRewardInfo(rewardData);
		m_id = jsonData ["id"].Value;
		limitBuy = jsonData ["needres"].AsInt;
		Viewer.LevelText2.text = string.Format (_root.getLanguageByCode (11101), limitBuy);
		refreshButtonStatus(jsonData["status"].Value);
	}

	/// <summary>
	/// inprogress shows picture 0, completed shows only the button, and finished shows picture 1;
	/// other strings leave everything as it was.
	/// </summary>
	public void refreshButtonStatus(string status)
	{
		if(status == "inprogress")
		{
			Viewer.Button.gameObject.SetActive(false);
			Viewer.ButtonStatusPic[0].SetActive(true);
			Viewer.ButtonStatusPic[1].SetActive(false);
		}
		else if(status == "completed")
		{
			Viewer.Button.gameObject.SetActive(true);
			Viewer.ButtonStatusPic[0].SetActive(false);
			Viewer.ButtonStatusPic[1].SetActive(false);
		}
		else if(status == "finished")
		{
			Viewer.Button.gameObject.SetActive(false);
			Viewer.ButtonStatusPic[0].SetActive(false);
			Viewer.ButtonStatusPic[1].SetActive(true);
		}
	}

	public void Destroy()
	{}

	/// <summary>
	/// Null until the mode 2 setInfo has run.
	/// </summary>
	public string getItemId()
	{
		return m_id;
	}
}
