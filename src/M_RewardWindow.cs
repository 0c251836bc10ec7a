/*
 * Shows a reward popup. Each setInfo overload turns its input into a row of C_CommonIcon cells
 * under the grid. Any of the three close controls removes the controller, posts checkNextNode and
 * then calls OnCloseClick if one is set. The RewardData overload also fills the old and new
 * stamina labels from the special rewards.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
public class M_RewardWindow:ModelBase
{
	public V_RewardWindow Viewer;
	public C_RewardWindow Controler;

	/// <summary>
	/// Optional callback, run after the window is removed and checkNextNode is posted.
	/// </summary>
	public OnClose OnCloseClick;
	public delegate void OnClose();
	public M_RewardWindow ()
	{

	}
	
	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		Viewer.BgClick.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
	}
	
	
	
	public void on_close_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_RewardWindow");
		EventCenter.instance().asyn_send(this, "checkNextNode", null);
		
		if (OnCloseClick != null)
			OnCloseClick ();
	}

	private void initIcon (int type, int color, string icon, string iconbg, int stars, string name, string count, JSONNode info)
	{
		Transform trf = Instantiate(Viewer.RewardMC) as Transform;
		trf.name = "icon";
		trf.parent = Viewer.Grid.transform;
		trf.localPosition = Vector3.zero;
		trf.localScale = Vector3.one;
		C_CommonIcon control = new C_CommonIcon();
		control.Build(trf.gameObject, transform);
		control.Modeler.setUIInfo (type, color, icon, iconbg, stars, name, count, info);
		// Every icon built here gets setIconBg2 after setUIInfo; icons from setInfo(string, int)
		// don't.
		control.Modeler.setIconBg2 ();
	}

	public void setTitle(string title){
		Viewer.Title.text = title;
	}

	public void setInfo(RewardData reward){

		List<JSONNode> allReward = reward.getRewardResource ();
		// Appends onto the list that getRewardResource returns, so icons appear as resources,
		// items, heroes, then pets. This overload reads "info" for the extra node, while
		// setInfo(string) passes "mInfo".
		allReward.AddRange (reward.getRewardItems ());
		allReward.AddRange (reward.getRewardHeros ());
		allReward.AddRange (reward.getRewardPets ());
		int len = allReward.Count;

		for(int i=0;i<len;i++){
			JSONNode newInfo = allReward [i];
			//watch icon per instance
			initIcon(newInfo["type"].AsInt, newInfo["color"].AsInt, newInfo["icon"], newInfo["iconbg"], newInfo["stars"].AsInt, newInfo["name"], newInfo["count"], newInfo["info"]);
		}
		//tili
		List<JSONNode> spreward = reward.getSpecialRewardResource();
		for(int i=0;i<spreward.Count;i++){
			JSONNode newInfo = spreward[i];
			if(newInfo["type"].AsInt == 1){
				// Only special entries of type 1 are used. Example: final 120 and last 20 show 100
				// as old and 120 as new; a later type 1 entry overwrites an earlier one.
				Viewer.OldTili.text = (newInfo["final"].AsInt-newInfo["last"].AsInt).ToString();
				Viewer.NewTili.text = newInfo["final"].AsInt.ToString();
			}
		}

		Viewer.Grid.Reposition ();
		if (Viewer.ScrollView != null)
			Viewer.ScrollView.ResetPosition ();

	}

	public void setInfo(string reward){
		string[] rewards = reward.Split(new char[]{','});
		int len = rewards.Length;
		for(int i=0;i<len;i++){
			JSONNode newInfo = StringUtil.getRewardInfo(_root, rewards[i]);
			// Entries that getRewardInfo doesn't resolve to a node are skipped.
			if(newInfo != null){
				//watch icon per instance
				initIcon(newInfo["type"].AsInt, newInfo["color"].AsInt, newInfo["icon"], newInfo["iconbg"], newInfo["stars"].AsInt, newInfo["name"], newInfo["count"],newInfo["mInfo"]);
			}
		}
		Viewer.Grid.Reposition ();
		if (Viewer.ScrollView != null)
			Viewer.ScrollView.ResetPosition ();
	}


	public void setInfo(string reward, int iconBgWidth){
		string[] rewards = reward.Split(new char[]{','});
		int len = rewards.Length;
		for(int i=0;i<len;i++){
			Transform trf = Instantiate(Viewer.RewardMC) as Transform;
			trf.name = "icon";
			trf.parent = Viewer.Grid.transform;
			trf.localPosition = Vector3.zero;
			trf.localScale = Vector3.one;
			C_CommonIcon control = new C_CommonIcon();
			control.Build(trf.gameObject, transform);
			// Each cell parses its own reward string, and this overload doesn't reset the scroll
			// view.
			control.Modeler.setRewardInfo(rewards[i]);
		}
		Viewer.Grid.Reposition ();
	}
}
