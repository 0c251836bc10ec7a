/*
 * Drives one equipment slot in a squad screen. initData fills the labels and sprites from a Goods,
 * or shows the empty-slot look when given null, and the two buttons wired in Awake act on that
 * state. A click on an empty slot first checks that the needed systems are open. It then opens
 * equipment changing through the squad model, or opens a drop-source view for a sample item.
 * setMarkTag stores markTag and viewerModeler; in mode 2 adding is off and icon clicks go to the
 * other-squad model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipInfo : MonoBehaviour
{
	public UILabel Name;
	public UISprite Icon;
	public UISprite IconBg;
	public UISprite IconBg2;
	public UILabel StrengthLv;
	public UILabel ForwardLv;

	public GameObject SuitEffect;
	public GameObject AddPlusPic;

	public MVCEventTrigger IconBtn;
	public MVCEventTrigger AddBtn;

	public Goods goodInfo;

	public MainCore root;

	public int index;
	public int category;

	/// <summary>
	/// Mode switch read by both click handlers; the value 2 sends icon clicks to viewerModeler and
	/// blocks adding.
	/// </summary>
	private int markTag = 0;
	private int userLv;

	private M_ViewOtherSquad viewerModeler;

	//裝備界面推薦的裝備，注意，和下面的【裝備小界面】不一樣
	private string[] recommondEquip = new string[]{"101101","102101","103101","104101","502302","501302"};

	void Awake()
	{
		IconBtn.onClick.Add (new EventDelegate (this, "on_Icon_click", new EventData(this, null)));
		AddBtn.onClick.Add (new EventDelegate (this, "on_add_click", new EventData(this, null)));
	}

	private void on_add_click(EventData e)
	{
		// Adding only applies to an empty slot outside mode 2; a filled slot or mode 2 returns at
		// once.
		if(null != goodInfo || markTag == 2) return;

		/*裝備系統等級校驗*/
		if(4 < category)
		{//法寶未開啟
			// Categories above 4 need the treasure system as well as the equipment system below,
			// so both checks must pass.
			if(!SceneConfig.instance().checkSystemOpen(SystemType.TreasureStrength, true))
				return;
		}
		//裝備未開啟
		if(!SceneConfig.instance().checkSystemOpen(SystemType.EquipStrength, true))//裝備
			return;
		/*裝備系統等級校驗結束*/

		M_Squad squadMod = (M_Squad)root.MVCManagerInc.get_model("C_Squad");
		if(null == squadMod.m_hero)//主角進階後有此情況
		{
			StringUtil.showSystemTip(11097);
			return;
		}

		// index picks this slot's entry both in the hero's equipInfos and in recommondEquip, so it
		// must be within both arrays.
		bool flag = squadMod.m_hero.equipInfos[index].isHasSenior;
		if(!flag)//沒有裸裝備
		{
			// The sample item for this slot feeds the drop views below; the treasure branches only
			// use it when the bag has no unused treasure of the matching kind.
			Goods goodInfo = SceneConfig.instance()._root.BagDataInc.LoadSampleById(recommondEquip[index]);

			if(index == 4)
			{
				// Any unused treasure of this kind means the change screen has something to offer;
				// otherwise the drop view opens instead.
				List<Goods> treasureList = root.BagDataInc.getUnuserTreasureByCategory(2, false);
				if(0 < treasureList.Count)
				{
					squadMod.initChangeEquip(category);
				}
				else
				{
					C_GoodPointDrop goodDropControler = new C_GoodPointDrop ();
					SceneConfig.instance()._root.MVCManagerInc.add_control("C_GoodPointDrop", goodDropControler);
					goodDropControler.Modeler.setInfo(goodInfo, 0);
				}
			}
			else if(index == 5)
			{
				List<Goods> treasureList = root.BagDataInc.getUnuserTreasureByCategory(1, false);
				if(0 < treasureList.Count)
				{
					squadMod.initChangeEquip(category);
				}
				else
				{
					C_GoodPointDrop goodDropControler = new C_GoodPointDrop ();
					SceneConfig.instance()._root.MVCManagerInc.add_control("C_GoodPointDrop", goodDropControler);
					goodDropControler.Modeler.setInfo(goodInfo, 0);
				}
			}
			else
			{
				C_PointDrop pointDropControler = new C_PointDrop ();
				SceneConfig.instance()._root.MVCManagerInc.add_control("C_PointDrop", pointDropControler);
				pointDropControler.Modeler.set_drop_ids (goodInfo, SceneConfig.instance()._root.CopyListInfo);
				pointDropControler.Modeler.on_DrogBtn_click ();
			}

		}
		else//有裸裝備
		{
			squadMod.initChangeEquip(category);
		}

		// Reached by every branch once the checks above pass, including the ones that open drop
		// views.
		EventCenter.instance().asyn_send(this, "checkNextNode", null);//新手引导
	}

	public void on_Icon_click(EventData e)
	{
		if(markTag == 2)
		{
			// viewerModeler must already have been set through setMarkTag for this call to work.
			viewerModeler.EquipInfo(goodInfo);
		}
		else
		{
			M_Squad squadMod = (M_Squad)root.MVCManagerInc.get_model("C_Squad");
			squadMod.EquipInfo(goodInfo);
		}
	}

	public void initData(Goods good)
	{
		goodInfo = good;

		if(goodInfo != null)
		{
			Name.text = root.getTextColorByStars(goodInfo.getColor()) + goodInfo.getName();
			StrengthLv.text = goodInfo.getStrengthlevel().ToString();
			Icon.gameObject.SetActive(true);
			Icon.spriteName = good.getSmallIcon();
			IconBg.spriteName = HeroUtil.getIconBgByStar(goodInfo.getColor());
			if(null != IconBg2)
			{
				IconBg2.spriteName = HeroUtil.getIconBgByStar2(goodInfo.getColor());
			}

			if(0 < good.getSuit_id())
				SuitEffect.SetActive(true);
			else
				SuitEffect.SetActive(false);

			// ForwardLv is only rewritten for type 11 goods and shows blank at forward level 0;
			// for other types it keeps its previous text.
			if(goodInfo.getType() == 11)
				ForwardLv.text = goodInfo.getForwardlevel()>0 ? goodInfo.getForwardlevel().ToString() : string.Empty;

			if(null != AddPlusPic)
				AddPlusPic.SetActive(false);
		}
		else
		{
			Icon.gameObject.SetActive(false);
			if(null != AddPlusPic)
				AddPlusPic.SetActive(true);
		}
	}

	public string getId()
	{
		if(null != goodInfo)
		{
			return goodInfo.getBackId();
		}
		else
		{
			return string.Empty;
		}
	}

	public void setMarkTag(int _markTag, int _userLv,M_ViewOtherSquad _modeler)
	{
		viewerModeler = _modeler;
		userLv = _userLv;
		this.markTag = _markTag;
	}
}
