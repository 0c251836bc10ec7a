/*
 * Runs the reward center mail list. init registers three server-response handlers and the screen's
 * buttons, then requests the first page of 10 mails. Each 21-1 reply goes through setItemList,
 * which fills rows from itemNum onward and the More button asks for the next page. A single claim
 * reply (21-7) opens a reward window and refreshes purse displays; a claim-all reply (21-8)
 * refreshes the purse and marks every row received. Destroy removes the rows and unregisters the
 * three handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_RewardCenter : ModelBase 
{
	public C_RewardCenter Controler;
	public V_RewardCenter Viewer;
	/// <summary>
	/// Number of rows filled so far; setItemList starts writing at this index and adds the count
	/// received.
	/// </summary>
	private int itemNum;
	/// <summary>
	/// Rows in display order; an index that already has a row is reused by setItemList.
	/// </summary>
	private List<RewardCenterItem> _itemList = new List<RewardCenterItem>();
	/// <summary>
	/// Page number for 21-1 requests; on_more_click increments it before sending.
	/// </summary>
	private int _page= 1;
	public void init()
	{
		// Each registration here has a matching remove in Destroy.
		EventCenter.instance().asyn_add(this, "Php_21_1");
		EventCenter.instance().asyn_add(this, "Php_21_7");
		EventCenter.instance().asyn_add(this, "Php_21_8");
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click"));
		Viewer.InstructionCloseBtn.onClick.Add(new EventDelegate(this, "on_close_instruction_click"));		
		Viewer.MoreBtn.onClick.Add(new EventDelegate(this, "on_more_click"));
		Viewer.ReceiveAllBtn.onClick.Add(new EventDelegate(this, "on_receive_all_click"));
		// Requests page 1, since _page starts at 1.
		sendPhp();
	}
	
	public void Destroy()
	{	
		destroyItemList();
		EventCenter.instance().remove(this, "Php_21_1");
		EventCenter.instance().remove(this, "Php_21_7");
		EventCenter.instance().remove(this, "Php_21_8");
	}

	/// <summary>
	/// Page and page size are sent as strings.
	/// </summary>
	private void sendPhp()
	{
		JSONNode newSendJson = new JSONClass();
      	newSendJson["code"] = "21-1";
        newSendJson["data"]["type"] = "reward";
        newSendJson["data"]["page"] = _page+"";
        newSendJson["data"]["pagesize"] = "10";
        _root.NetProxyInc.send_to_socket_php(newSendJson,true);
	}

	private void Php_21_1(EventData e)
	{
		JSONNode json = e.Data as JSONNode;
		JSONArray maillistArry = json["content"]["maillist"] as JSONArray;

		setItemList(maillistArry);
	}

	/// <summary>
	/// Reply to a single claim from RewardCenterItem: builds RewardData from the rewards node,
	/// clones a reward window under the NGUI root, registers and fills it, then refreshes the
	/// purse, the people info panel if its model exists, and the main scene's equip red tip.
	/// </summary>
	private void Php_21_7(EventData e)
	{
		JSONNode json = e.Data as JSONNode;
		JSONNode jsonObj = json["content"]["rewards"];
		RewardData operateData=new RewardData();
		operateData.init(_root,jsonObj);
		Transform tempMc=(Transform)Instantiate(Viewer.RewardWindow);
		tempMc.parent=SceneConfig.ins.NGUIRoot;
		tempMc.localScale=Vector3.one;
		tempMc.localPosition=Vector3.zero;
		C_RewardWindow rewardWindowControler=new C_RewardWindow();
		// Registered under the name C_RewardWindow before Build runs.
		_root.MVCManagerInc.add_control("C_RewardWindow",rewardWindowControler);
		rewardWindowControler.Build(tempMc.gameObject,this.transform);
		rewardWindowControler.Modeler.setInfo(operateData);
		JSONNode purseObj = json["content"]["purse"] ;		
		_root.RefreshPurse(purseObj,false);
		if(_root.MVCManagerInc.get_model("C_PeopleInfo") != null)
		{
			(_root.MVCManagerInc.get_model("C_PeopleInfo") as M_PeopleInfo).setUIInfo(purseObj);
		}
		(_root.MVCManagerInc.get_model("C_MainScene") as M_MainScene).show_EquipRedTip();
	}

	/// <summary>
	/// Claim-all reply: refreshes the purse, shows a tip and marks every row received without
	/// requesting the list again.
	/// </summary>
	private void Php_21_8(EventData e)
	{
		JSONNode json = e.Data as JSONNode;
		JSONNode jsonObj = json["content"]["rewards"];
		RewardData operateData=new RewardData();
		operateData.init(_root,jsonObj);
		
		JSONNode purseObj = json["content"]["purse"] ;
		_root.RefreshPurse(purseObj,false);
	
		SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10567));
		change_itemList_button();
	}

	private void on_close_click()
	{
		// Closing loads the Home control from MVCConfig instead of deleting this control.
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
	}

	private void on_close_instruction_click()
	{
		Viewer.InstructionPanel.SetActive(false);
	}

	private void on_more_click()
	{
		JSONNode newSendJson = new JSONClass();
      	newSendJson["code"] = "21-1";
        newSendJson["data"]["type"] = "reward";
        // _page is incremented before it becomes a string, so the first click asks for page 2.
        newSendJson["data"]["page"] = (_page+=1)+"";
        newSendJson["data"]["pagesize"] = "10";
        _root.NetProxyInc.send_to_socket_php(newSendJson,true);
	}

	private void on_receive_all_click()
	{
		// Nothing is sent when the bag check reports full.
		if(is_bag_full()) return;
		JSONNode newSendJson = new JSONClass();
      	newSendJson["code"] = "21-8";
        // The claim-all request carries an empty data string.
        newSendJson["data"] = "";
        _root.NetProxyInc.send_to_socket_php(newSendJson,true);
	}

	/// <summary>
	/// Fills rows itemNum onward from the array in order, cloning Viewer.Item under the grid when
	/// no row exists at that index. Example: itemNum 10 and a reply of 3 mails fills rows 10 to 12
	/// from array positions 0 to 2, and itemNum becomes 13. An empty reply only shows a tip and
	/// leaves itemNum as it was.
	/// </summary>
	private void setItemList(JSONArray jsonArry)
	{
		int sendedNum = jsonArry.Count;
		if(sendedNum == 0)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10568));
			return;
		}
		int jsonNum = 0;
		int itemListLen = _itemList.Count;
		RewardCenterItem item;
		for (int i = itemNum; i < itemNum+sendedNum; i++)
		{
			JSONNode json = jsonArry[jsonNum];
			if(i < itemListLen)
			{
				item  = _itemList[i];
			}else{
				Transform itemMc = (Transform)Instantiate(Viewer.Item);
				itemMc.parent = Viewer.Grid.transform;
				itemMc.localScale = Vector3.one;
				itemMc.localPosition = Vector3.zero;
				item  = itemMc.GetComponent<RewardCenterItem>();
				_itemList.Add(item);
			}
			item.init(json);
			jsonNum++;
		}
		// MoreBtn is moved under the grid so Reposition lays it out with the rows.
		Viewer.MoreBtn.transform.parent = Viewer.Grid.transform;
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
		itemNum += sendedNum;
	}

	/// <summary>
	/// RewardCenterItem's check button sends its stored content and day to C_RewardCenter under
	/// this method's name.
	/// </summary>
	private void show_instrunction(JSONNode json)
	{
		Viewer.InstructionContent.text =(string) json["content"];
		Viewer.InstructionDay.text =(string) json["day"];
		Viewer.InstructionPanel.SetActive(true);
	}
	
	/// <summary>
	/// Destroys each row's game object; the list itself is not cleared.
	/// </summary>
	private void destroyItemList()
	{
		if (_itemList != null)
		{
			foreach (RewardCenterItem item in _itemList)
			{
				item.Destroy();
			}
		}

	}

	/// <summary>
	/// checkBagFull returning -1 counts as room in the bag; any other value, 0 included, blocks the
	/// request.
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
	/// <summary>
	/// Status 1 disables each row's receive button to match a completed claim-all.
	/// </summary>
	private void change_itemList_button()
	{
		foreach(RewardCenterItem item in _itemList)
		{
			item.setReceiveBtnStatus("1");
		}
	}
}
