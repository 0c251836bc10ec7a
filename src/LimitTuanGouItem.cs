/*
 * One row of the limited-discount goods list. setInfo draws the icon, frame, count and current
 * discount from one good's JSON. A click shows this row's focus and asks M_LimitTuanGou to select
 * its index.
 */
using System;
using UnityEngine;
using SimpleJSON;

public class LimitTuanGouItem : MonoBehaviour {
	public UISprite Icon;
	public MVCEventTrigger IconBtn;
	public UISprite[] IconBgs;
	public UILabel Num;
	public GameObject EquipEffect;
	public UILabel Discount;

	public UIAtlas EquipAtlas;
	public UIAtlas HeroAtlas;
	public UIAtlas ItemAtlas;

	public GameObject FocusPic;

	private int m_index;

	void Awake(){
		IconBtn.onClick.Add(new EventDelegate(this,"on_IconBtn_click",new EventData(this,null)));
	}

	public void setInfo(JSONNode jsonData, int index){
		m_index = index;

		JSONNode temp = StringUtil.getRewardInfo(SceneConfig.instance()._root,jsonData ["item"].Value);
		Icon.spriteName = temp ["icon"].Value;
		int star = temp["color"].AsInt;
		IconBgs[0].spriteName = HeroUtil.getIconBgByStar(star);
		IconBgs[1].spriteName = HeroUtil.getIconBgByStar2(star);
		// The count is the third '|' field of the item string, e.g. "a|b|5" shows 5.
		Num.text = jsonData ["item"].Value.Split('|')[2];
		string tempStr = jsonData ["index"].Value;
		JSONNode discountJson = jsonData ["discount"+tempStr];

		// Element 0 of the current tier times 10, so 0.8 shows 8.
		Discount.text = discountJson[0].AsFloat*10f + SceneConfig.instance()._root.getLanguageByCode(11099);
		JSONNode mInfoJson = temp["mInfo"];

		int type = temp["type"].AsInt;
		// Stays -1 when mInfo or its type is absent.
		int mType = -1;
		if (mInfoJson != null && mInfoJson["type"] != null){
			mType = int.Parse((String)mInfoJson["type"]);
		}
		
		// Type 3 uses the equip atlas for mType 1 or 5 and the item atlas otherwise; type 4 uses
		// the hero atlas only for mType 7 or 15.
		if (type == 3){
			if (mType == 5 || mType == 1) {
				Icon.atlas = EquipAtlas;
				if (mInfoJson["suid_id"].AsInt > 0){
					EquipEffect.SetActive(true);
				}
			} else {
				Icon.atlas = ItemAtlas;
			}
		} else if (type == 4){
			if (mType == 15 || mType == 7){
				Icon.atlas = HeroAtlas;
			}
		}
	}

	public void setFocusPicShow(bool isShow){
		FocusPic.SetActive(isShow);
	}

	void on_IconBtn_click(){
		setFocusPicShow(true);
		(SceneConfig.instance()._root.MVCManagerInc.get_model("C_LimitTuanGou") as M_LimitTuanGou).setCurrentGoodInfo(m_index);
	}
}
