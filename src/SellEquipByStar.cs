/*
 * Popup that sells items or heroes in bulk by colour tier. Toggle index i stands for colour code
 * i+2. Confirm sends "18-3" when markTag is 2 and "13-3" otherwise, then destroys the popup.
 * markTag 1 hides the first toggle's object, moves the next two, and leaves that toggle out of
 * select-all and of "13-3".
 */
using SimpleJSON;
using UnityEngine;

public class SellEquipByStar : MonoBehaviour
{
	MainCore _root;

	public MVCEventTrigger returnBtn;
	public MVCEventTrigger allBtn;
	public MVCEventTrigger confirmBtn;
	public UIToggle[] btnMenu;
	public GameObject WhiteBtnObj;
	public Transform GreenBtnObj;
	public Transform BlueBtnObj;
	/// <summary>
	/// Set through setMarkTag; it chooses the request and whether the first toggle counts.
	/// </summary>
	int markTag;

	// Use this for initialization
	public void init(MainCore _root)
	{
		this._root = _root;
		returnBtn.onClick.Add(new EventDelegate(this, "on_close_Click", new EventData(this, null)));
		allBtn.onClick.Add(new EventDelegate(this, "on_all_Click", new EventData(this, null)));
		confirmBtn.onClick.Add(new EventDelegate(this, "on_confirm_Click", new EventData(this, null)));
	}

	public void setMarkTag(int _markTag)
	{
		this.markTag = _markTag;

		if (1 == this.markTag)
		{
			WhiteBtnObj.SetActive(false);
			GreenBtnObj.localPosition = new Vector3(11, 7, 0);
			BlueBtnObj.localPosition = new Vector3(11, 2 ,0);
		}
	}
	
	void on_Return_Click(EventData e)
	{
		ModelBase _m = this._root.MVCManagerInc.get_model("C_EquipSell") as M_EquipSell;
		(_m as M_EquipSell).onSellEquipByStarClose();
	}

	void on_all_Click(EventData e)
	{
		for (int i=0; i < this.btnMenu.Length; i++)
		{
			// With markTag 1 the hidden first toggle is never set by select-all.
			if (1 == this.markTag && 0 == i)
			{
				continue;
			}
			this.btnMenu[i].value = true;
		}
	}

	void send_to_Php_18_3()
	{
		JSONNode _sendObj = new JSONClass();
		_sendObj["code"] = "18-3";
		_sendObj["data"] = new JSONClass();
		JSONArray tArr = new JSONArray();
		int tLeng = btnMenu.Length;
		int tCounter = 0;
		for (int i = 0; i < tLeng; i++)
		{
			if (btnMenu[i].value)
			{
				// For example, toggles 0 and 2 on gives ["2", "4"].
				tArr.Add((i + 2).ToString());
			}
			else 
			{
				tCounter++;
			}
		}
		// Nothing is sent when exactly three toggles are unchecked.
		if (tCounter != 3)
		{
			_sendObj["data"]["user_hero_ids"] = string.Empty;
			_sendObj["data"]["color"] = tArr;
			_root.NetProxyInc.send_to_socket_php(_sendObj);
		}
	}

	void send_to_Php_13_3()
	{
		JSONNode _sendObj = new JSONClass();
		_sendObj["code"] = "13-3";
		_sendObj["data"] = new JSONClass();
		JSONArray tArr = new JSONArray();
		int tLeng = btnMenu.Length;
		int tCounter = 0;
		for (int i = 0; i < tLeng; i++)
		{
			if (1 == this.markTag && 0 == i)
			{
				continue;
			}
			if (btnMenu[i].value)
			{
				tArr.Add((i + 2).ToString());
			}
			else 
			{
				tCounter++;
			}
		}
		// The threshold here is two because, with markTag 1, the first toggle is skipped before
		// counting.
		if (tCounter != 2)
		{
			_sendObj["data"]["user_item_ids"] = string.Empty;
			_sendObj["data"]["color"] = tArr;
			_root.NetProxyInc.send_to_socket_php(_sendObj);
		}
	}

	void on_confirm_Click(EventData e)
	{
		if (2 == this.markTag)
		{
			send_to_Php_18_3();
		}
		else 
		{
			send_to_Php_13_3();
		}

		// The popup is destroyed even when no request was sent.
		GameObject.Destroy(this.gameObject);
	}

	void on_close_Click()
	{
		GameObject.Destroy(this.gameObject);
	}
}
