/*
 * Drives one row of a sign-in style list. setInfo records the mode and the day or level, titles
 * the row, applies its status and builds its reward icons. on_click sends the claim request that
 * the mode selects. After a claim, the owning list calls refreshInfo again with the server's
 * updated entry.
 */
using UnityEngine;
using SimpleJSON;
public class M_SignInItem : ModelBase
{
	public V_SignInItem Viewer;
	public C_SignInItem Controler;
	private string status;
	/// <summary>
	/// Day or level taken from the entry and sent back unchanged as the claim parameter.
	/// </summary>
	private string param;
	/// <summary>
	/// Mode set by the owner: 1 and 2 claim by day with 30-3 and 30-2, 3 claims by level with 31-2,
	/// and 4 only titles the row.
	/// </summary>
	private int itemType;
	
	public M_SignInItem ()
	{
	}
	public void init()
	{
		if (Viewer.ReceiveBtn != null)
		{
			Viewer.ReceiveBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this)));
		}
	}
	public void Destroy()
	{
		
	}
	
	public void on_click(EventData e)
	{
		JSONNode req = new JSONClass ();
		req ["data"] = new JSONClass ();
		switch (itemType) {
		case 1:
			req["code"] = "30-3";
			req ["data"] ["day"] = param;
			break;
		case 2:
			req["code"] = "30-2";
			req ["data"] ["day"] = param;
			break;
		case 3:
			req["code"] = "31-2";
			req ["data"] ["level"] = param;
			break;
		}
		_root.NetProxyInc.send_to_socket_php(req);
	}
	
	public void refreshInfo(JSONNode info)
	{
		status = (string)info["status"];
		
		//如果领取按钮显示
		if (status == "inprogress"){
			Viewer.Gray.ChangeGrey();
			Viewer.Tag.SetActive(false);
			((BoxCollider)Viewer.ReceiveBtn.transform.GetComponent("BoxCollider")).enabled = false;
		}
		else if(status == "finished"){
			Viewer.ReceiveBtn.gameObject.SetActive(false);
			Viewer.Tag.SetActive(true);
		}else {
			Viewer.Tag.SetActive(false);
		}
		
	}

	public void setInfo(JSONNode info, int mtype)
	{
		itemType = mtype;
		switch (itemType) {
		case 1:
			param = (string)info ["day"];
			Viewer.Name.text = _root.getLanguageByCode(10012).Replace("$X$",param);
			refreshInfo (info);
			break;
		case 2:
			param = (string)info ["day"];
			Viewer.Name.text = _root.getLanguageByCode(10013).Replace("$X$",param);
			refreshInfo (info);
			break;
		case 3:
			param = (string)info ["level"];
			Viewer.Name.text = _root.getLanguageByCode(10016).Replace("$X$",param);
			refreshInfo (info);
			break;
		// Mode 4 skips refreshInfo, so the tag and button keep their prefab state.
		case 4:
			param = (string)info ["level"];
			Viewer.Name.text = _root.getLanguageByCode(10460).Replace("$X$",param);
			break;
		}

		setRewards ((string)info ["rewarddata"]);
	}
	
	private void setRewards(string _rewarddata){
		string[] rewards = _rewarddata.Split(new char[]{','});
		int len = rewards.Length;
		string thisNum = null;
		Transform parent = Viewer.Grid.transform;
		//如果是自选物品,把可选物品单独列出！
		if (len == 1) {
			string[] splitOfgood = rewards[0].Split('|');
			Goods good = _root.BagDataInc.LoadSampleById(splitOfgood[1]);
			if(good!=null&&good.getType() == 15){//自选礼包
				thisNum = splitOfgood[2];
				C_CommonIcon ctsfrm = new C_CommonIcon();
				ctsfrm.Build(Viewer.GiftTrsf.gameObject, transform);
				ctsfrm.Modeler.setRewardInfo(rewards[0]);
				parent = Viewer.GiftGrid.transform;
				Viewer.ScrollView.gameObject.SetActive(false);
				Viewer.SelectGiftObj.SetActive(true);
				rewards = good.getRewardData().Split(new char[]{','});
				len = rewards.Length;
			}
		}
		for (int i = 0; i < len; i++)
		{
			string itemInfo = rewards[i];
			Transform trf = Instantiate(Viewer.RewardMC) as Transform;
			trf.name = "icon" + i;
			trf.parent = parent;
			trf.localPosition = Vector3.zero;
			trf.localScale = Vector3.one;
			C_CommonIcon control = new C_CommonIcon();
			control.Build(trf.gameObject, transform);
			control.Modeler.setRewardInfo(itemInfo);
			if (thisNum != null) {
				control.Modeler.ChangeNum(thisNum);
			}
		}
		Viewer.Grid.Reposition ();
		if (Viewer.ScrollView != null)
			Viewer.ScrollView.ResetPosition ();
	}

}
