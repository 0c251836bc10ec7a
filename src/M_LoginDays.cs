/*
 * Shows the consecutive-login reward list. init subscribes to the 30-1 and 30-2 responses and
 * requests the list; the 30-1 handler builds one sign-in row per entry. The 30-2 handler shows the
 * claimed rewards in a reward window, refreshes the rows in place and requests 11-4. Destroy
 * removes both subscriptions and releases the header texture that init loads.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
public class M_LoginDays:ModelBase
{
	public V_LoginDays Viewer;
	public C_LoginDays Controler;
	
	/// <summary>
	/// Row controllers in the order of the 30-1 response; Php_30_2 finds each row by the position
	/// of its entry.
	/// </summary>
	private ArrayList controlList;

	public M_LoginDays ()
	{
	}
	public void init()
	{
		controlList = new ArrayList();
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		EventCenter.instance().asyn_add(this, "Php_30_1");
		EventCenter.instance().asyn_add(this, "Php_30_2");
		loginDaysList();

		SceneConfig.instance().LoadTexture("DialogHead/490", "LoginDays");
	}
	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_30_1");
		EventCenter.instance().remove(this, "Php_30_2");
		SceneConfig.instance().ReleaseTexture("LoginDays");
	}
	
	public void on_close_click(EventData e)
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
	}
	
	private void loginDaysList()
	{
		JSONNode req = new JSONClass();
		req["code"] = "30-1";
		req["data"] = "";
		_root.NetProxyInc.send_to_socket_php(req);
	}
	
	public void Php_30_1(EventData e)
	{
		JSONArray logindayslist = (e.Data as JSONNode)["content"]["logindayslist"] as JSONArray;
		initList(logindayslist);
	}
	public void Php_30_2(EventData e)
	{
		JSONNode dat = (e.Data as JSONNode)["content"];
		JSONNode rewards = dat["rewards"];
		RewardData json = new RewardData();
		json.init(_root, rewards);
		
		Transform trf = Instantiate(Viewer.SignInRewardMC) as Transform;
		trf.parent = Viewer.transform;
		trf.localPosition = Vector3.zero;
		trf.localScale = Vector3.one;
		C_RewardWindow control = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow", control);
		control.Build(trf.gameObject, transform);
		control.Modeler.setInfo(json);
		JSONArray loginDayArray = dat["logindayslist"] as JSONArray;
		
		int listLength = loginDayArray.Count;
		// Pairs entry i with row i, so the 30-2 list is expected in the same order and to be no
		// longer than the rows built from 30-1.
		for(int i = 0; i < listLength; i++)
		{
			JSONNode daylist = loginDayArray[i];
			C_SignInItem itemControl = controlList[i] as C_SignInItem;
			itemControl.Modeler.refreshInfo(daylist);
		}
		getRedInfo();//获取小红点信息
	}
	
	private void getRedInfo()
	{
		JSONNode req = new JSONClass();
		req["code"] = "11-4";
		req["data"] = "";
		_root.NetProxyInc.send_to_socket_php(req);
	}
	
	private void initList(JSONArray listData)
	{
		int len = listData.Count;
		Transform parent = Viewer.Grid.transform;
		int scrollIndex = 0;
		for (int i = 0; i < len; i++)
		{
			JSONNode itemInfo = listData[i];
			// Zero also means "not found", so a completed entry at index 0 isn't recorded and the
			// next completed one is taken instead.
			if (scrollIndex == 0 && itemInfo["status"].Value == "completed")
			{
				scrollIndex = i;
			}
			Transform trf = Instantiate(Viewer.SignInItemMC) as Transform;
			trf.name = "item" + i;
			trf.parent = parent;
			trf.localPosition = Vector3.zero;
			trf.localScale = Vector3.one;
			C_SignInItem control = new C_SignInItem();
			control.Build(trf.gameObject, transform);
			control.Modeler.setInfo(itemInfo, 2);
			controlList.Add(control);
		}
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
		// Scrolls so the row before the first completed one sits at the top, by at most 16 rows.
		// Example: a first completed entry at index 5 moves 4 cell heights; one at index 30 moves
		// 16.
		if (scrollIndex > 1)
		{
			scrollIndex = Mathf.Min(scrollIndex - 1, 16);
			Vector3 pos = Viewer.ScrollView.transform.localPosition;
			pos.y += Viewer.Grid.cellHeight * scrollIndex;
			SpringPanel.Begin(Viewer.ScrollView.gameObject, pos, 13f);
		}
	}
}
