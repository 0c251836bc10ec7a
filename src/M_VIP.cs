/*
 * Model for the VIP screen. On init it hooks four buttons and loads every sg_vip row into
 * VipDatas, ordered by id, so that index i holds level i; it then shows the player's own level.
 * The left and right buttons move nowVip within 0..14, and each move rereads that row's intro text
 * and gift list. Gift icons are pooled in giftList: setGift reuses existing icons, creates only
 * the extra ones and hides the surplus. The recharge button opens the recharge screen when no
 * model is registered under that key, and it closes this screen in either case.
 */
using UnityEngine;
using System.Collections.Generic;
public class M_VIP : ModelBase {
	
	public V_VIP Viewer;
	public C_VIP Controler;
	
	private int LevelVipMax;
	private SimpleJSON.JSONArray VipDatas;
	private int nowVip;
	private List<C_CommonIcon> giftList;
	/// <summary>
	/// Bar width from the previous animated update; it is the start point of the next animation.
	/// </summary>
	private int oldWidth;
	/// <summary>
	/// Full width in pixels of the progress bar, which progress is scaled against.
	/// </summary>
	private int ProgressWidth = 346;
	
	public void init()
	{
		giftList = new List<C_CommonIcon>();
		
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_close_click",new EventData(this,null)));
		Viewer.LeftBtn.onClick.Add(new EventDelegate(this,"on_left_click",new EventData(this,null)));
		Viewer.RightBtn.onClick.Add(new EventDelegate(this,"on_right_click",new EventData(this,null)));
		Viewer.RechargeBtn.onClick.Add( new EventDelegate( this , "on_RechargeBtn_click" , new EventData(this,null) ) );
		
		GetVipDes();
	}
	
	public void Destroy()
	{
		giftList.Clear();
		giftList=null;
	}
	
	public void on_close_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_VIP");
	}
	
	private void on_left_click(EventData e)
	{
		// Browsing stays within levels 0..14, so VipDatas needs at least 15 rows for index 14 to
		// be valid.
		if(nowVip == 0) return;
		nowVip--;
		setContentAndGift(nowVip);
	}
	
	private void on_right_click(EventData e)
	{
		if(nowVip == 14) return;
		nowVip++;
		setContentAndGift(nowVip);
	}
	
	public void GetVipDes()
	{
		SimpleJSON.JSONNode userInfo = _root.UserInfo;
		nowVip = userInfo["vip"].AsInt;
		float online_golds = userInfo["golds"].AsFloat;
		string tsql = "";
		SQLiteQuery query = null;
		tsql = "SELECT * FROM sg_vip ORDER BY id asc";
		query = new SQLiteQuery(_root.ConnDBInc.DB,tsql);
		VipDatas = new SimpleJSON.JSONArray ();
		
		int i = 0;
		while (query.Step())
		{
			SimpleJSON.JSONNode vipInfo = query.GetOneData();
			VipDatas[i] = vipInfo;
			// Because row i is level i, the row at nowVip+1 gives the gold needed for the next
			// level; for example, nowVip 3 reads row 4's golds. If that row does not exist,
			// LevelVipMax keeps its previous value, which is 0 on first load.
			if(nowVip+1 == i)
			{
				LevelVipMax = vipInfo["golds"].AsInt;
			}
			i++;
		}
		query.Release();
		
		setContentAndGift(nowVip);
		//显示话费VIP标志
		Viewer.VipLevel.spriteName = StringUtil.getVipBigSpriteNameByVipLevel2(nowVip);
		
		// "Max" is shown only when both the gold and the next-level requirement are 0; otherwise
		// the label reads gold/requirement.
		if(online_golds == 0 && LevelVipMax == 0)
		{
			Viewer.PercentNum.text = "Max";
		}
		else
		{
			Viewer.PercentNum.text = online_golds.ToString() + "/" + LevelVipMax.ToString();
		}
		
		int nextVipLevel = nowVip + 1;
		if(nextVipLevel >= 15)
		{
			nextVipLevel = 14;
		}
		setProgressInfo((int)online_golds, LevelVipMax);
	}
	
	private void setContentAndGift(int vip)
	{
		Viewer.Content.text = (string)VipDatas[vip]["intro"];
		
		Viewer.VipLevelTitle.spriteName = StringUtil.getVipBigSpriteNameByVipLevel2(vip);
		Viewer.VipLevelLabel.text = vip.ToString();
		Viewer.ContentScrollView.ResetPosition();
		
		//设置左右按键的状态
		if(vip == 0)
		{
			Viewer.LeftSprite.color = Color.blue;
		}
		else if(vip == 14)
		{
			Viewer.RightSprite.color = Color.blue;
		}
		else
		{
			Viewer.LeftSprite.color = Color.white;
			Viewer.RightSprite.color = Color.white;
		}
		
		// The G column is split on '|', and only its first part is used, as an sg_item id.
		setGift(VipDatas[vip]["G"].Value);
	}
	
	private void setProgressInfo(int newScore,float needScore)
	{
		// When the requirement is 0, the bar is set straight to full width with no animation, and
		// oldWidth is left unchanged.
		if((newScore == 0 && (int)needScore == 0) || needScore == 0)
		{
			Viewer.ProgressPic.width = ProgressWidth;
		}
		
		else
		{
			// Example: 250 of 1000 gold gives round(0.25 * 346) = 87 pixels; results above 346 are
			// clamped to 346.
			int store = Mathf.RoundToInt((float)newScore/needScore * ProgressWidth);
			if(store >= ProgressWidth)
			{
				store = ProgressWidth;
			}
			Viewer.ProgressPic.GetComponent<ProgressPicChgeAnima>().setInfo(oldWidth,store,true);
			oldWidth = store;
		}
	}
	
	private void setGift(string gift)
	{
		//将奖励显示出来
		string[] gifts = gift.Split('|');
		int giftId;
		// If the first part is not numeric, TryParse leaves giftId at 0.
		int.TryParse(gifts[0], out giftId);
		string tsql = "SELECT rewarddata FROM sg_item WHERE id = " + giftId; //【要提取的物品的id】
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB,tsql);
		while (query.Step())
		{
			string s = query.GetString("rewarddata");						//【类型:ID:数量,类型:ID:数量...】
			string[] itemIdlist = s.Split(','); 
			int rewardLength = itemIdlist.Length;
			int giftlistLength = giftList.Count;
			int i = 0;
			for( ; i < rewardLength; i++)
			{
				string item = itemIdlist[i];	//【类型:ID:数量】
				bool useOld = false;
				C_CommonIcon CommonIcon = null;
				// The first giftlistLength entries reuse pooled icons; an icon is instantiated and
				// added to the pool only past that count.
				if(i < giftlistLength)
				{
					useOld = true;
					CommonIcon = giftList[i];
				}
				else
				{
					Transform m_go = Instantiate(Viewer.GiftItem) as Transform;
					m_go.parent =  Viewer.Grid.transform;
					m_go.localPosition = Vector3.zero;
					m_go.localScale = new Vector3(0.8f,0.8f,0.8f);
					
					CommonIcon = new C_CommonIcon();
					CommonIcon.Build(m_go.gameObject,this.transform);
					giftList.Add(CommonIcon);
				}
				giftList[i].Viewer.gameObject.SetActive(true);	
				CommonIcon.Modeler.setRewardInfo(item);
				
				// Reused icons have clickability reset by type, with type 1 disabled; newly built
				// icons keep whatever setRewardInfo left.
				if(useOld == true && CommonIcon.Modeler.type == 1)
				{
					CommonIcon.Modeler.SetClickEnable(false);
				}
				else if(useOld == true && CommonIcon.Modeler.type != 1)
				{
					CommonIcon.Modeler.SetClickEnable(true);
				}
			}
			
			// i continues from rewardLength, so this hides the pooled icons beyond the current
			// reward count; with 3 rewards and 5 pooled icons, icons 3 and 4 are hidden.
			for( ; i < giftlistLength; i++)
			{
				giftList[i].Viewer.gameObject.SetActive(false);
			}
			
			Viewer.Grid.Reposition();
		}
		query.Release();
	}
	
	private void on_RechargeBtn_click(){
		// A recharge controller is created only when get_model returns null for C_Recharge; the
		// VIP controller is removed in both branches.
		if(_root.MVCManagerInc.get_model("C_Recharge") == null){
			C_Recharge C_Recharge = new C_Recharge();
			_root.MVCManagerInc.add_control("C_Recharge", C_Recharge);
			_root.MVCManagerInc.del_control("C_VIP");
		}else{
			_root.MVCManagerInc.del_control("C_VIP");
		}
	}
}
