/*
 * One mail row in the reward center list. Awake records the receive button's starting color and
 * label, and init fills the title, age, reward icons and button state from a mail node. The
 * receive button checks bag space, sends a 21-7 request with the mail id and marks the row
 * received; the check button sends the stored content and day to C_RewardCenter. M_RewardCenter
 * calls setReceiveBtnStatus on every row after claim-all.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class RewardCenterItem : MonoBehaviour
{	
	MainCore _root;
	private string _userMailId;
	private string _status;
	public UILabel Title;
	public UILabel Day;
	public MVCEventTrigger RecieveBtn;
	public MVCEventTrigger CheckBtn;
	public Transform Item;
	public UIGrid Grid;
	public UIScrollView ScrollView;
	/// <summary>
	/// After init this is the node passed in, so the day written below also lands in the caller's
	/// node.
	/// </summary>
	private JSONNode _json = new JSONClass();
	/// <summary>
	/// Starting color and label, captured in Awake so setReceiveBtnStatus can restore the button.
	/// </summary>
	private Color _receiveBtnColor;
	private string _receiveBtnText;
	private void Awake()
	{
		_root = SceneConfig.ins._root;
		_receiveBtnColor = RecieveBtn.transform.GetComponent<UISprite>().color;
		_receiveBtnText = RecieveBtn.transform.Find("btn1text").GetComponent<UILabel>().text;
	}

	public void init(JSONNode json)
	{
		_json = json;
		// Handlers are reset on each init, and M_RewardCenter calls init when it reuses a row.
		RecieveBtn.onClick.Clear();
		CheckBtn.onClick.Clear();
		RecieveBtn.onClick.Add(new EventDelegate(this, "on_receive_click"));
		CheckBtn.onClick.Add(new EventDelegate(this, "on_check_click"));

		string title =(string) json["title"] ;
		// sendtime must be a whole-number string; long.Parse throws on anything else.
		long sendTime =long.Parse((string)json["sendtime"]) ;
		string itemDatas = (string)json["rewarddata"];
		_userMailId = (string)json["id"];
		_status = (string)json["ispull"];

		Title.text = title;
		string day = get_day(sendTime);
		Day.text = day;
		_json["content"] = json["content"];
		_json["day"] = day;
		
		setItemList(itemDatas);
		setReceiveBtnStatus(_status);

	}

	/// <summary>
	/// Turns the gap between server time and send time, in seconds, into whole days: adding it to
	/// the default DateTime (1 January of year 1) and taking DayOfYear minus one gives the day
	/// count. Example: a gap of 90000 seconds lands on day 2 and shows 1 with the suffix text. A
	/// gap under one day shows a single text instead, and the count starts over after 365 days
	/// because DayOfYear wraps.
	/// </summary>
	private string get_day(long sendTime)
	{
		long currTime =long.Parse((string)_root.UserInfo["servertime"]);
		DateTime beginTime = new DateTime();
		int day =beginTime.AddSeconds(Mathf.Abs(currTime-sendTime)).DayOfYear;

		day-= 1;
		string str ;
		if (day == 0)
		{
			str = _root.getLanguageByCode(10171);
		}else{
			
			str = day+_root.getLanguageByCode(10285);
		}
		return str;
	}

	private void setItemList(string rewardsData)
	{
		// Walks backwards so detaching children does not shift the indexes still to visit.
		for (int i = Grid.transform.childCount - 1; i >= 0; i--)
		{
			Transform child = Grid.transform.GetChild(i);
			// The Item template is kept because it is cloned below.
			if (child == Item) continue;
			// Detached first because Destroy only takes effect later in the frame, and Reposition
			// must not count the old icons.
			child.parent = null;
			Destroy(child.gameObject);
		}
		if(rewardsData == null)
		return;

		// Each comma-separated entry becomes one icon; an empty string still yields one entry.
		string[] arry = rewardsData.Split(","[0]);
		foreach (string data in arry)
		{
			Transform rewardItem = (Transform)Instantiate(Item);
			rewardItem.parent = Grid.transform;
			rewardItem.localScale = Vector3.one;

			C_CommonIcon controler = new C_CommonIcon();
			controler.Build(rewardItem.gameObject,this.transform);
			controler.Modeler.setRewardInfo(data);			
		}
		Grid.Reposition();
		ScrollView.ResetPosition();
	}

	/// <summary>
	/// Status "1" disables the collider and relabels the button. Any other value restores the
	/// button's initial state.
	/// </summary>
	public void setReceiveBtnStatus(string status)
	{
		if(status == "1")
		{
			RecieveBtn.transform.GetComponent<BoxCollider>().enabled = false;
			RecieveBtn.transform.GetComponent<UISprite>().color = Color.blue;
			RecieveBtn.transform.Find("btn1text").GetComponent<UILabel>().text = _root.getLanguageByCode(10202);
		}
		else
		{
			RecieveBtn.transform.GetComponent<BoxCollider>().enabled = true;
			RecieveBtn.transform.GetComponent<UISprite>().color = _receiveBtnColor;
			RecieveBtn.transform.Find("btn1text").GetComponent<UILabel>().text = _receiveBtnText;
		}
	}

	private void on_check_click()
	{
		_root.MVCManagerInc.send("C_RewardCenter","show_instrunction",_json);
	}

	/// <summary>
	/// The row is marked received once the request is sent, before any 21-7 reply arrives.
	/// </summary>
	private void on_receive_click()
	{
		if(is_bag_full()) return;
		JSONNode newSendJson = new JSONClass();
      	newSendJson["code"] = "21-7";
        newSendJson["data"]["user_mail_id"] = _userMailId;
        _root.NetProxyInc.send_to_socket_php(newSendJson,true);
        _status = "1";
				setReceiveBtnStatus(_status);
	}

	/// <summary>
	/// Destroys the whole row object this component sits on.
	/// </summary>
	public void Destroy()
	{
		if(gameObject != null)
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// A return of -1 means there is room; any other value blocks the claim.
	/// </summary>
	private bool is_bag_full()
	{
		int bagEmptyNum=_root.BagDataInc.checkBagFull(true);
		if(bagEmptyNum==-1)
		{	
			return false; 
		}
		return true;
	}
}
