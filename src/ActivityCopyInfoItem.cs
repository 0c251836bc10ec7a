/// <summary>
/// 每日活动副本挑战.
/// </summary>
using UnityEngine;
using SimpleJSON;

/// <summary>
/// One row of the daily activity copy list: setInfo fills it from a JSON array, and the challenge
/// button sends a battle request for this row.
/// </summary>
public class ActivityCopyInfoItem : MonoBehaviour
{
	public UILabel				NeedLvLock;
	public GameObject[]			CommmonIconObj;
	public MVCEventTrigger		ChallengeBtn;
	public GameObject[]			TitleTags; // 标题下面的三个标志
	public UILabel				RecommonFight;
	
	private MainCore			_root;
	private	JSONNode			m_jsonData;
	private string				m_index;
	private string				m_copyId;
	
	private void init()
	{
		ChallengeBtn.onClick.Add(new EventDelegate(this, "on_ChallengeBtn_click", new EventData(this, null)));
		_root = SceneConfig.instance()._root;
	}
	
	/// <summary>
	/// jsonData is read by position: [0] is the required level, shown as text and compared with the
	/// player's level; [1] is a comma-separated reward list with one entry per icon slot; [2] is
	/// the recommended fight value.
	/// </summary>
	public void setInfo(JSONNode jsonData, int index, JSONNode copyData)
	{
		init();
		m_jsonData = jsonData;
		m_index = index.ToString();
		m_copyId = copyData["activitycopy_id"].Value;
		NeedLvLock.text = jsonData[0].Value;
		string[] strArr = jsonData[1].Value.Split(new char[]{','});
		{
			C_CommonIcon item;
			for (int i = 0; i < strArr.Length; ++i)
			{
				item = new C_CommonIcon();
				item.Build(CommmonIconObj[i], transform);
				item.Modeler.setRewardInfoWithoutBgAndName(strArr[i]);
				CommmonIconObj[i].SetActive(true);
			}
		}
		int lv = jsonData[0].AsInt;					// 奖励需要的等级
		int myLv = _root.UserInfo["level"].AsInt;	// 玩家当前的等级
		if (lv > myLv)
		{
			GetComponent<GrayColor>().ChangeGrey();
		}
		
		float fightvalue = jsonData[2].AsFloat;
		string str = jsonData[2].Value;
		// Values of 100000 and above are shortened to whole ten-thousands plus W: 123456 becomes
		// 12W, while 99999 keeps its raw text.
		if (fightvalue >= 100000)
		{
			str = Mathf.FloorToInt(fightvalue / 10000) + "W";
		}
		RecommonFight.text = str;
	}
	
	private void on_ChallengeBtn_click()
	{
		// The battle proxy is registered on first use so the get_data send below has a receiver.
		if (_root.MVCManagerInc.get_model("C_BattleProxy") == null)
		{
			C_BattleProxy controler = new C_BattleProxy();
			_root.MVCManagerInc.add_control("C_BattleProxy", controler);
		}
		JSONNode data = new JSONClass();
		data["code"] = ("17-4");
		data["round"].AsInt = 1;
		data["activitycopy_id"] = m_copyId;
		data["index"] = m_index;
		_root.MVCManagerInc.send("C_BattleProxy", "get_data", data);
	}
}
