using UnityEngine;
using System.Collections.Generic;
using System.Timers;
using SimpleJSON;

public class M_Astrology : ModelBase
{

	public V_Astrology Viewer;
	public C_Astrology Controler;
	public List<int> status;
	public int round = 0;
	public int curstars = 0;
	public int[] star_id = new int[4];
	public int[] aster_id = new int[5];
	public int k = 0;
	JSONNode iconInfo;
	public int level = 0;
	public Vector3 p = new Vector3(-229f, -6, 0f);
	public Vector3[] position = new Vector3[] 
		{new Vector3(-230f,-219f,0f),
			new Vector3(-115f,-219f,0f),
			new Vector3(0,-219f,0f),
			new Vector3(115f,-219f,0f),
			new Vector3(230f,-219f,0f)
		};
	/// <summary>
	/// 星数
	/// </summary>
	public int num = 0;
	/// <summary>
	/// 领奖开始星数
	/// </summary>
	public int[] rewardstars = new int[] { 20, 30, 35, 40 };
	public bool reward_num = false;
	public float maxStar = 146f;

	public int remainfeashnum;
	public bool statue = false;
	public int flag = 0;
	JSONNode[] Info = new JSONNode[10];
	public int[] iconType = new int[10];
	public int[] rank = new int[5];
	public bool[] isshine = new bool[4];
	/// <summary>
	/// 领奖面板 奖励列表
	/// </summary>
	public List<C_CommonIcon> rewardList;
	/// <summary>
	/// 类型：icon 的 ID
	/// </summary>
	string[] id = new string[10];
	private JSONNode m_contentData;
	private int icontype;
	private int Iconcategory;

	public void init()
	{
		status = new List<int>();
		rewardList = new List<C_CommonIcon>();

		Viewer.InstructionBtn.onClick.Add(new EventDelegate(this, "on_InstructionBtn_click", new EventData(this, null)));
		Viewer.HideBtn.onClick.Add(new EventDelegate(this, "on_HideBtn_click", new EventData(this, null)));
		Viewer.RewardBtn.onClick.Add(new EventDelegate(this, "on_RewardBtn_click", new EventData(this, null)));
		Viewer.FreshBtn.onClick.Add(new EventDelegate(this, "on_FreshBtn_click", new EventData(this, null)));
		Viewer.CloseRewardBtn.onClick.Add(new EventDelegate(this, "on_CloseRewardBtn_click", new EventData(this, null)));

		Viewer.acceptBtn.onClick.Add(new EventDelegate(this, "on_acceptBtn_click", new EventData(this, null)));
		Viewer.rewardrefreshBtn.onClick.Add(new EventDelegate(this, "on_rewardrefreshBtn_click", new EventData(this, null)));
		Viewer.promoteBtn.onClick.Add(new EventDelegate(this, "on_promoteBtn_click", new EventData(this, null)));
		Viewer.closeBtn.onClick.Add(new EventDelegate(this, "on_closeBtn_click", new EventData(this, null)));

		Viewer.tankuang1btn.onClick.Add(new EventDelegate(this, "on_tankuang1btn_click", new EventData(this, null)));
		Viewer.tankuang2btn.onClick.Add(new EventDelegate(this, "on_tankuang2btn_click", new EventData(this, null)));
		Viewer.tankuang3btn.onClick.Add(new EventDelegate(this, "on_tankuang3btn_click", new EventData(this, null)));

		Viewer.tankuang4btn.onClick.Add(new EventDelegate(this, "on_tankuang4btn_click", new EventData(this, null)));
		Viewer.tankuang4certain.onClick.Add(new EventDelegate(this, "on_tankuang4certain_click", new EventData(this, null)));
		Viewer.tankuang4cancel.onClick.Add(new EventDelegate(this, "on_tankuang4cancel_click", new EventData(this, null)));

		Viewer.close_body_btn.onClick.Add (new EventDelegate (this, "close_body_btn", new EventData(this, null)));
		Viewer.accept.onClick.Add (new EventDelegate (this, "on_accept_click", new EventData(this, null)));

		Viewer.tankuang5certain.onClick.Add(new EventDelegate(this, "on_tankuang5certain_click", new EventData(this, null)));
		Viewer.tankuang5cancel.onClick.Add(new EventDelegate(this, "on_tankuang5cancel_click", new EventData(this, null)));
		Viewer.tankuang5close.onClick.Add(new EventDelegate(this, "on_tankuang5close_click", new EventData(this, null)));

		for (int i = 0; i < 10; i++)
		{
			Viewer.IconBtn[i].onClick.Add(new EventDelegate(this, "on_click", new EventData(this, null, i)));
		}
        for (int i = 0; i < 5; i++)
        {
            Viewer.asterBtn[i].onClick.Add(new EventDelegate(this, "on_click_asterBtn", new EventData(this, null, i)));
        }
        setUserInfo();
		EventCenter.instance().asyn_add(this,"Php_22_1");
		EventCenter.instance().asyn_add(this,"Php_22_2");
		EventCenter.instance().asyn_add(this,"Php_22_3");
		EventCenter.instance().asyn_add(this,"Php_22_4");
		EventCenter.instance().asyn_add(this,"Php_22_5");
		initAsTrology();
	}

	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_22_1");
		EventCenter.instance().remove(this, "Php_22_2");
		EventCenter.instance().remove(this, "Php_22_3");
		EventCenter.instance().remove(this, "Php_22_4");
		EventCenter.instance().remove(this, "Php_22_5");
	}


	public  void setUserInfo()
	{		
		JSONNode user_info = _root.UserInfo;
		Viewer.Copper.text = StringUtil.copperTranslate(user_info["copper"].Value);
		Viewer.Gold.text = (string)user_info["gold"];
		Viewer.Power.text = (string)user_info["strength"];
	}

	public void on_click(EventData e)
	{
		int id = (int)e.Data;
		if (iconType[id] == 8 || iconType[id] == 4)
		{
            C_HeroInfo heroInfoController = new C_HeroInfo();
            _root.MVCManagerInc.add_control("C_HeroInfo", heroInfoController);
            Hero hero = _root.heroService.LoadSampleById(this.id[id]);
            heroInfoController.Modeler.SetInfo(hero, 3);
			
		}
		else if (iconType[id] == 6)
		{
			Goods goodsInfo = _root.BagDataInc.LoadSampleById(this.id[id]);
			if (goodsInfo.getSuit_id() > 0)
			{
				C_SuitEquipInfo suitInfoController = new C_SuitEquipInfo();
				_root.MVCManagerInc.add_control("C_EquipInfo", suitInfoController);
				suitInfoController.Modeler.SetInfo(goodsInfo, 6);
			}
			else
			{
				C_EquipInfo equipInfoController = new C_EquipInfo();
				_root.MVCManagerInc.add_control("C_EquipInfo", equipInfoController);
				equipInfoController.Modeler.SetInfo(goodsInfo, 6);
			}
		}
		else if (iconType[id] == 7)
		{
            Goods treasureInfo = _root.BagDataInc.LoadSampleById(this.id[id]);
            
            C_TreasureInfo treasureInfoController = new C_TreasureInfo();
            _root.MVCManagerInc.add_control("C_TreasureInfo", treasureInfoController);
            treasureInfoController.Modeler.setInfo(treasureInfo, -1);
		}
		else if (iconType[id] == 3 || iconType[id] == 9 || iconType[id] == 10)
		{
			C_PropItemTips propItemTipsController = new C_PropItemTips();
			_root.MVCManagerInc.add_control("C_PropItemTips", propItemTipsController);
			propItemTipsController.Modeler.setInfo(Info[id]);
		}
		else
		{
			return;
		}
	}
    /// <summary>
    /// 关闭奖励领取面板
    /// </summary>
    /// <param name="e"></param>
    public void on_confirmBtn_click(EventData e)
    {
        Viewer.windowInfo.active = false;
    }

	/// <summary>
	/// 关闭奖励领取面板
	/// </summary>
	/// <param name="e"></param>
	public void on_closeBtn_click(EventData e)
	{
		Viewer.windowInfo.active = false;
	}

	public void on_tankuang1btn_click(EventData e)
	{
		Viewer.tankuang1.active = false;
	}

	public void on_tankuang2btn_click(EventData e)
	{
		Viewer.tankuang2.active = false;
	}

	public void on_tankuang3btn_click(EventData e)
	{
		Viewer.tankuang3.active = false;
	}

	public void on_tankuang4btn_click(EventData e)
	{
		Viewer.tankuang4.active = false;
	}

	public void on_tankuang4cancel_click(EventData e)
	{
		Viewer.tankuang4.active = false;
	}

	public void on_tankuang5certain_click (EventData e)
	{
		if (flag == 1)
		{
			aster(m);
		}
		else if (flag == 2)
		{
			JSONNode JSONNode2 = new JSONClass();
			JSONNode2["code"] = "22-3";
			JSONNode2["data"] = string.Empty;
			_root.NetProxyInc.send_to_socket_php(JSONNode2);
		}
		Viewer.tankuang5.active = false;
	}

	public void on_tankuang5cancel_click (EventData e)
	{
		Viewer.tankuang5.active = false;
	}

	public void on_tankuang5close_click (EventData e)
	{
		Viewer.tankuang5.active = false;
	}

	public void on_acceptBtn_click(EventData e)
	{
		if (reward_num)
		{
			Viewer.body.SetActive(true);
			Viewer.windowInfo.SetActive (false);
		}
		else
		{
			Viewer.windowInfo.SetActive(true);
			Viewer.body.SetActive(false);
		}

	}

	public void on_rewardrefreshBtn_click(EventData e)
	{
		if (remainfeashnum == 0)
		{
			Viewer.tankuang3.SetActive(true);
		}
		else if (remainfeashnum > 0)
		{
			Viewer.tankuang4.SetActive(true);
		}

	}

	public void on_promoteBtn_click(EventData e)
	{
		
	}

	public int m = 0;
	public void on_click_asterBtn(EventData e)
	{
		for (int i = 0; i < 5; i++)
		{
			if (i == (int)e.Data)
			{
				m = i;
				if (num == 16)
				{
					Viewer.tankuang1.active = true;
				}
				else
				{
					Viewer.tankuang1.active = false;
					if (statue) ////有亮才提示 “ 放弃星象点亮，﻿移动位置”
					{
						if (m == rank[m]) ////对应正确位置的 星象，直接提交 aster数据。
						{
							aster(m);
						}
						else
						{
							Viewer.tankuang5.SetActive(true);
							Viewer.tankuang5label.text = _root.getLanguageByCode (10049);
							flag = 1;
						}
					}
					else //// 没有亮，不提示。
					{
						Viewer.tankuang5.SetActive(false);
						aster(m);
					}
				}
			}
		}
	}

	public void aster(int i)
	{
		JSONNode JSONNode2 = new JSONClass();
		JSONNode2["code"] = "22-2";
		JSONNode2["data"] = new JSONClass();
		JSONNode2["data"]["id"] = aster_id[i].ToString();
		_root.NetProxyInc.send_to_socket_php(JSONNode2);
	}


	public void initAsTrology()
	{
		JSONNode JSONNode2 = new JSONClass();
		JSONNode2["code"] = "22-1";
		JSONNode2["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(JSONNode2);
	}
	/// <summary>
	/// 点击说明按钮
	/// </summary>
	/// <param name="e"></param>
	public void on_InstructionBtn_click(EventData e)
	{
		Viewer.InstructionPanel.active = true;
	}
	/// <summary>
	/// 关闭按钮
	/// </summary>
	/// <param name="e"></param>
	public void on_HideBtn_click(EventData e)
	{
		Viewer.InstructionPanel.active = false;
	}
    /// <summary>
    /// 关闭 领奖面板
    /// </summary>
    /// <param name="e"></param>
	public void close_body_btn(EventData e)
	{
		Viewer.body.SetActive(false);
	}
    /// <summary>
    /// 领取部分或者全部奖励
    /// </summary>
    /// <param name="e"></param>
	public void on_accept_click(EventData e)
	{
		int money = -2;
		money = _root.BagDataInc.checkBagFull(true);
		if (money == -1)
		{
			JSONNode JSONNode2 = new JSONClass();
			JSONNode2["code"] = "22-4";
			JSONNode2["data"] = string.Empty;
			_root.NetProxyInc.send_to_socket_php(JSONNode2);
			Viewer.body.SetActive(false);
		}

	}

	public void on_FreshBtn_click(EventData e)
	{
		if (num == 16)
		{
			Viewer.tankuang2.active = true;
		}
		else
		{
			Viewer.tankuang2.active = false;
			if (statue) ////有亮才提示 “ 放弃星象点亮，﻿移动位置”
			{
				Viewer.tankuang5.SetActive(true);
				Viewer.tankuang5label.text = _root.getLanguageByCode (10050);
				flag = 2;
			}
			else //// 没有亮，不提示。
			{
				Viewer.tankuang5.SetActive(false);
				JSONNode JSONNode2 = new JSONClass();
				JSONNode2["code"] = "22-3";
				JSONNode2["data"] = string.Empty;
				_root.NetProxyInc.send_to_socket_php(JSONNode2);
			}
		}
	}
	/// <summary>
	/// 打开领奖界面
	/// </summary>
	/// <param name="e"></param>
	public void on_RewardBtn_click(EventData e)
	{
		C_AstrologyRewordPopup controller = new C_AstrologyRewordPopup();
		_root.MVCManagerInc.add_control("C_AstrologyRewordPopup", controller);
		controller.Modeler.setInfo(m_contentData);
	}
	/// <summary>
	/// 关闭领取奖励面板
	/// </summary>
	/// <param name="e"></param>
	public void on_CloseRewardBtn_click(EventData e)
	{
		Viewer.RewardPanel.active = false;
	}

	public void Php_22_1(EventData e)
	{
		for (int i = 0; i < 5; i++)
		{
			Viewer.tween[i].gameObject.SetActive(false);
			rank[i] = -1;
		}
		for (int i = 0; i < 4; i++)
		{
			Viewer.tween2[i].gameObject.SetActive(false);
		}
		statue = false;
        m_contentData = (e.Data as SimpleJSON.JSONNode)["content"] as JSONNode;
		JSONArray stardata = m_contentData["stardata"] as JSONArray;
		JSONArray asterdata = m_contentData["asterdata"] as JSONArray;
		JSONNode rewarddata = m_contentData["rewarddata"];
		int refreshasters = m_contentData["refreshasters"].AsInt;
		num = m_contentData["asters"].AsInt;
		curstars = m_contentData["stars"].AsInt;
		Viewer.curStars.text = _root.getLanguageByCode(10051) + curstars;
		Viewer.RefreshFee.text = (string)m_contentData["refreshrewardgolds"] + string.Empty;
		Viewer.RefreshAstroFee.text = (string)m_contentData["refreshastergolds"] + string.Empty;

		if (refreshasters == 0)
		{
			Viewer.Free_refresh.text = _root.getLanguageByCode(10052) + "1";
		}
		else if (refreshasters > 0)
		{
			Viewer.Free_refresh.text = _root.getLanguageByCode(10052) + "0";
		}
			
		Viewer.AstrologyNum.text = _root.getLanguageByCode(10053) + (string)(e.Data as SimpleJSON.JSONNode)["content"]["asters"] + "/" + 16 ;
		Viewer.stars.text = _root.getLanguageByCode(10051) + curstars;

		remainfeashnum = m_contentData["remainrewardnums"].AsInt;
		Viewer.remainNum.text = _root.getLanguageByCode(10054) + (string)m_contentData["remainrewardnums"];
		List<Goods> bagItems = _root.BagDataInc.getGoodsByItemId(60013); //// 铜钱
		if (bagItems.Count == 0)
		{
			Viewer.label.text = "0";
		}
		else
		{
			Viewer.label.text = bagItems[0].getCount().ToString();
		}
		
		round = m_contentData["rounds"].AsInt;
		if (round == 0)
		{
			Viewer.RewardStars.text = rewardstars[0] + string.Empty;
		}
		else if (round == 1)
		{
			Viewer.RewardStars.text = rewardstars[1] + string.Empty;
		}
		else if (round == 2)
		{
			Viewer.RewardStars.text = rewardstars[2]+ string.Empty;
		}
		else
		{
			Viewer.RewardStars.text = rewardstars[3]+ string.Empty;
		}
		Viewer.Bar.clipOffset = new Vector2(-495f + 480f * (curstars / maxStar), 0);

		SetstarMap(stardata);
		SetasterMap(asterdata);
		setUserInfo();
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 5; j++)
			{
				if (Viewer.starMap[i].spriteName == Viewer.asterMap[j].spriteName  && !isshine [i])
				{
					Viewer.tween2[i].gameObject.SetActive(true);
					Viewer.tween[j].gameObject.SetActive(true);
					statue = true;
					rank[j] = j;
				}
			}
		}
	}



	public void Php_22_2(EventData e)
	{
		Php_22_1(e);
	}

	public void SetstarMap(JSONArray stardata)
	{
        
		for (int i = 0; i < 4; i++)
		{
			JSONArray data = stardata[i] as JSONArray;	
			JSONNode node = data [0]; 
			string dbSql = "SELECT * FROM sg_aster WHERE id IN (" + node.AsInt + ") ";
			SQLiteQuery qResult = new SQLiteQuery(_root.ConnDBInc.DB,dbSql);
			while(qResult.Step())
			{
				Viewer.starMap[i].spriteName = qResult.GetString("icon");
			}
			qResult.Release();
			node = data[1];
			if (node.AsInt == 0)
			{
				Viewer.starMap[i].color = new Color(0,0,1);
				isshine[i] = false;
			}
			else
			{
				Viewer.starMap[i].color = new Color(1,1,1);
				isshine[i] = true;
			}

		}

	}

	public void Php_22_3(EventData e)
	{
        JSONNode Data = (e.Data as SimpleJSON.JSONNode)["content"];

		_root.RefreshPurse(Data["purse"], false);
		JSONArray itemlist = Data["itemlist"] as JSONArray;
		if (itemlist != null)
		{
			_root.BagDataInc.analyseArrayDatas(itemlist);
		}

		Php_22_1(e);
	}

	public void Php_22_4(EventData e)
	{
		JSONNode rewards = (e.Data as SimpleJSON.JSONNode)["content"]["rewards"];
		RewardData data = new RewardData();

		data.init (_root, rewards);
		Transform rewardWindow = Instantiate(Viewer.SignInRewardPanelTrsf) as Transform;
		rewardWindow.parent = SceneConfig.instance().NGUIRoot;
		rewardWindow.localPosition = Vector3.zero;
		rewardWindow.localScale = Vector3.one;
		C_RewardWindow window = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow", window);
		window.Build(rewardWindow.gameObject, base.transform);
		window.Modeler.setInfo (data);
		Php_22_1(e);

		M_AstrologyRewordPopup rewordPopup = _root.MVCManagerInc.get_model ("C_AstrologyRewordPopup") as M_AstrologyRewordPopup;
		if (rewordPopup != null)
		{
			rewordPopup.setInfo (m_contentData);
		}

	}
	public void Php_22_5(EventData e)
	{
		JSONNode Data = (e.Data as SimpleJSON.JSONNode)["content"];
		JSONNode purse = Data["purse"];
		_root.RefreshPurse(purse, false);
		Php_22_1 (e);
		((_root.MVCManagerInc.get_model ("C_AstrologyRewordPopup")) as M_AstrologyRewordPopup).setInfo (m_contentData);

	}

	public void SetasterMap(JSONArray Asterdata)
	{
		for (int i = 0; i < Asterdata.Count; i++)
		{
			aster_id[i] = Asterdata[i].AsInt;
			string dbSql = "SELECT * FROM sg_aster WHERE id IN (" + aster_id[i] + ") ";
			SQLiteQuery qResult = new SQLiteQuery(_root.ConnDBInc.DB,dbSql);
			while(qResult.Step())
			{
				Viewer.asterMap[i].spriteName = qResult.GetString("icon");
			}
			qResult.Release();
		}
	}

	public int x = 0;
    /// <summary>
    /// 设置奖励
    /// </summary>
    /// <param name="rewarddata"></param>
	public void SetReward(string rewarddata)
	{
        clear();
        x=0;
        bool is_reward = false;
		string[] temp = rewarddata.Split(","[0]);
		if (temp == null)
		{
			return;
		}
		int length = temp.Length;




		for (int i = 0; i < 10; i++)
		{
			Viewer.shineKuang[i].gameObject.SetActive(false);
		}
		if (15 <= curstars && curstars < 30)
		{
			Viewer.shineKuang[0].gameObject.SetActive(true);
		}
		else if (30 <= curstars && curstars < 40)
		{
			Viewer.shineKuang[0].gameObject.SetActive(true);
			Viewer.shineKuang[1].gameObject.SetActive(true);
		}
		else if (40 <= curstars && curstars < 50)
		{
			Viewer.shineKuang[0].gameObject.SetActive(true);
			Viewer.shineKuang[1].gameObject.SetActive(true);
			Viewer.shineKuang[2].gameObject.SetActive(true);
		}
		else if (50 <= curstars && curstars < 70)
		{
			Viewer.shineKuang[0].gameObject.SetActive(true);
			Viewer.shineKuang[1].gameObject.SetActive(true);
			Viewer.shineKuang[2].gameObject.SetActive(true);
			Viewer.shineKuang[3].gameObject.SetActive(true);
		}
		else if (70 <= curstars && curstars < 80)
		{
			Viewer.shineKuang[0].gameObject.SetActive(true);
			Viewer.shineKuang[1].gameObject.SetActive(true);
			Viewer.shineKuang[2].gameObject.SetActive(true);
			Viewer.shineKuang[3].gameObject.SetActive(true);
			Viewer.shineKuang[4].gameObject.SetActive(true);
		}
		else if (80 <= curstars && curstars < 90)
		{
			Viewer.shineKuang[0].gameObject.SetActive(true);
			Viewer.shineKuang[1].gameObject.SetActive(true);
			Viewer.shineKuang[2].gameObject.SetActive(true);
			Viewer.shineKuang[3].gameObject.SetActive(true);
			Viewer.shineKuang[4].gameObject.SetActive(true);
			Viewer.shineKuang[5].gameObject.SetActive(true);
		}
		else if (90 <= curstars && curstars < 100)
		{
			Viewer.shineKuang[0].gameObject.SetActive(true);
			Viewer.shineKuang[1].gameObject.SetActive(true);
			Viewer.shineKuang[2].gameObject.SetActive(true);
			Viewer.shineKuang[3].gameObject.SetActive(true);
			Viewer.shineKuang[4].gameObject.SetActive(true);
			Viewer.shineKuang[5].gameObject.SetActive(true);
			Viewer.shineKuang[6].gameObject.SetActive(true);
		}
		else if (100 <= curstars && curstars < 115)
		{
			Viewer.shineKuang[0].gameObject.SetActive(true);
			Viewer.shineKuang[1].gameObject.SetActive(true);
			Viewer.shineKuang[2].gameObject.SetActive(true);
			Viewer.shineKuang[3].gameObject.SetActive(true);
			Viewer.shineKuang[4].gameObject.SetActive(true);
			Viewer.shineKuang[5].gameObject.SetActive(true);
			Viewer.shineKuang[6].gameObject.SetActive(true);
			Viewer.shineKuang[7].gameObject.SetActive(true);
		}
		else if (115 <= curstars && curstars < 130)
		{
			Viewer.shineKuang[0].gameObject.SetActive(true);
			Viewer.shineKuang[1].gameObject.SetActive(true);
			Viewer.shineKuang[2].gameObject.SetActive(true);
			Viewer.shineKuang[3].gameObject.SetActive(true);
			Viewer.shineKuang[4].gameObject.SetActive(true);
			Viewer.shineKuang[5].gameObject.SetActive(true);
			Viewer.shineKuang[6].gameObject.SetActive(true);
			Viewer.shineKuang[7].gameObject.SetActive(true);
			Viewer.shineKuang[8].gameObject.SetActive(true);
		}
		else if (curstars >= 130)
		{
			Viewer.shineKuang[0].gameObject.SetActive(true);
			Viewer.shineKuang[1].gameObject.SetActive(true);
			Viewer.shineKuang[2].gameObject.SetActive(true);
			Viewer.shineKuang[3].gameObject.SetActive(true);
			Viewer.shineKuang[4].gameObject.SetActive(true);
			Viewer.shineKuang[5].gameObject.SetActive(true);
			Viewer.shineKuang[6].gameObject.SetActive(true);
			Viewer.shineKuang[7].gameObject.SetActive(true);
			Viewer.shineKuang[8].gameObject.SetActive(true);
			Viewer.shineKuang[9].gameObject.SetActive(true);
		}


		for (int i = 0; i < length; i++)
		{
			k = i;
			string data = temp[i];
			SQLiteQuery query = null;
			string[] temp2 = data.Split("|"[0]);
			id[k] = temp2[1];
			switch (temp2[0])
			{
			case "1":
					switch (temp2[1])
					{
					case "0":
						setUIInfo(1, 6, "yinbi_xiao", "props_5", 5, _root.getLanguageByCode(10014), temp2[2]);
						break;
					case "1":
						setUIInfo(1, 6, "jinbi_xiao", "props_5", 5, _root.getLanguageByCode(10015), temp2[2]);
						break;
					case "3":
							setUIInfo(1, 6, "jianghun", "props_5", 5, _root.getLanguageByCode(10017), temp2[2]);
						break;
					case "4":
						setUIInfo(1, 6, "soul_jade", "props_5", 5, _root.getLanguageByCode(10018), temp2[2]);
						break;
					case "5":
							setUIInfo(1, 6, "tili_zhong", "props_3", 5, _root.getLanguageByCode(10055), temp2[2]);
						break;
					case "6":
							setUIInfo(1, 6, "naili_zhong", "props_3", 5, _root.getLanguageByCode(10056), temp2[2]);
						break;
					case "7":
							setUIInfo(1, 6, "shengwang", "props_3", 5, _root.getLanguageByCode(10041), temp2[2]);
						break;
					case "9":
							setUIInfo(1, 6, "vipicon", "props_5", 5, string.Empty, string.Empty);
						break;
					}
				break;
			case "3":
				iconInfo = _root.BagDataInc.getItemInfoById(temp2[1]);
				
				if (iconInfo != null)
				{
                        int itemType = iconInfo["type"].AsInt;
						if (itemType == 7)
						{
							id[k] = iconInfo["combine_id"].Value;
							icontype = 8;
						}
						else if (itemType == 1)
						{
							icontype = 6;
						}
						else if (itemType == 11)
						{
							icontype = 7;
						}
						else if (itemType == 5)
						{
							icontype = 9;
						}
						else if (itemType == 12)
						{
							icontype = 10;
						}
						else
						{
							icontype = 3;
						}
						int star = iconInfo["stars"].AsInt;
						string iconBg = HeroUtil.getEquipIconBgSprite(star);
						int category = iconInfo["category"].AsInt;

						setUIInfo(icontype, iconInfo["color"].AsInt, iconInfo["icon1"].Value, iconBg, star, iconInfo["name"].Value, temp2[2], iconInfo, category );
				}
				break;
			case "4":
                    int heroId;
                    int.TryParse(temp2[1], out heroId);
                    string dbSql = "SELECT * FROM sg_hero WHERE id = " + heroId;
                    query = new SQLiteQuery(_root.ConnDBInc.DB, dbSql);
					if (query.Step())
					{
					iconInfo = query.GetOneData();
					int star = iconInfo["stars"].AsInt;
					string iconBg = HeroUtil.getEquipIconBgSprite(star);
					setUIInfo(4, iconInfo["color"].AsInt, iconInfo["headpic"].Value, iconBg, star, iconInfo["name"].Value, temp2[2], iconInfo);
                    }
				break;
			case "5":
                    int petId;
                    int.TryParse(temp2[1], out petId);
                    dbSql = "SELECT * FROM sg_pet WHERE id = " + petId;
                    query = new SQLiteQuery(_root.ConnDBInc.DB, dbSql);
					if (query.Step())
					{
					iconInfo = query.GetOneData();
					int star = iconInfo["stars"].AsInt;
					string iconBg = HeroUtil.getEquipIconBgSprite(star);
					setUIInfo(5, iconInfo["color"].AsInt, iconInfo["icon1"].Value, iconBg, star, iconInfo["name"].Value, temp2[2], iconInfo);
                    }
				break;
			}
			switch (temp2[3])
			{
			case "0":
				break;
			case "1":
					Viewer.recive[i].active = true;
					Viewer.shineKuang[i].gameObject.SetActive (false);
				break;
			case "2":
					is_reward = true;
					rewardItemInit (temp[i]);
				break;
			}

				if (query != null)
				query.Release();
		}
		reward_num = is_reward;
	}

	public void rewardItemInit(string Temp)
	{
		Transform gameObject = Instantiate (Viewer.Item) as Transform;
		Transform parent = Viewer.ScrollView.transform;
		gameObject.parent = parent;
		gameObject.localPosition = new Vector3 (-180+110*x, -50, 0f);
		gameObject.localScale = Vector3.one;
		C_CommonIcon icon = new C_CommonIcon ();
		icon.Build (gameObject.gameObject, base.transform);
		icon.Modeler.setRewardInfo (Temp);
		x++;
		rewardList.Add (icon);
	}

    public void clear()
    {
		foreach (C_CommonIcon Icon in rewardList) {
			Icon.Destroy ();
		}
		rewardList.Clear();
    }

	/// <summary>
	/// 第K个
	/// </summary>
	/// <param name="type"></param>
	/// <param name="color"></param>
	/// <param name="icon"></param>
	/// <param name="iconbg"></param>
	/// <param name="stars"></param>
	/// <param name="name"></param>
	/// <param name="count"></param>
    /// <param name="mInfo">[可选]</param>
    /// <param name="category">[可选]</param>
    private void setUIInfo(int type, int color, string icon, string iconbg, int stars
		, string name, string count, JSONNode mInfo = null, int category = 0)
	{
		Viewer.reward_stars[k].gameObject.SetActive(false);
        iconType[k] = type;
        icontype = type;
        Iconcategory = category;
		if (icontype == 4 || icontype == 8)
		{
			Viewer.Map[k].atlas = Viewer.Atlas[1];
		}
		else if (icontype == 6)
		{
			Viewer.Map[k].atlas = Viewer.Atlas[2];
		}
		else if (icontype == 9)
		{
            if (category == 0)
            {
                Viewer.Map[k].atlas = Viewer.Atlas[2];
            }
            else if(category > 0)
            {
                Viewer.Map[k].atlas = Viewer.Atlas[0];
            }
		}
		else if (icontype == 10)
		{
			Viewer.Map[k].atlas = Viewer.Atlas[3];
		}
		else
		{
			Viewer.Map[k].atlas = Viewer.Atlas[0];
		}
		Viewer.Bg[k].spriteName = iconbg;
		Viewer.Map[k].spriteName = icon;
		if (icontype == 1)
		{
			Viewer.reward_stars[k].gameObject.SetActive(false);
			Viewer.reward_name [k].text = _root.getTextColorByStars (color) + name + count;
		}
		else
		{
			Viewer.reward_stars[k].gameObject.SetActive(true);
			Viewer.reward_name [k].text = _root.getTextColorByStars (color) + name;
			Viewer.reward_stars[k].text = count + string.Empty;
		}
		Viewer.recive[k].active = false;
		Info[k] = mInfo;
	}
}
