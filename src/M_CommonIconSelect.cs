/*
 * Drives one reward icon cell. It fills the sprite, frame, name and count from a reward string, a
 * JSON node or a Goods object, and on click opens the detail view that matches the entry. Both
 * setRewardInfo overloads split the "type|id|..." string, resolve it through
 * StringUtil.getRewardInfo and pass the result to setUIInfo. setUIInfo records type, itemType, id
 * and iconInfo, which on_click reads later. The ChooseBag overload also joins the cell to a
 * choose-one reward group, whose selection state the two choose-button handlers update; init must
 * run first so the three buttons are bound.
 */
using UnityEngine;
using SimpleJSON;

public class M_CommonIconSelect : ModelBase
{
	public C_CommonIconSelect Controler;
	public V_CommonIconSelect Viewer;
	
	private JSONNode iconInfo;
	private int iconType = 0;
	private int Iconcategory;
	
	//如果是英雄要弹出属性界面
	private string id;
	//如果是物品要显示tips；
	private Goods m_Goods;

	private ChooseBag m_ChooseBag;
	private M_ChooseInReward m_ChooseInReward;
	
	/// <summary>
	/// Besides the codes listed, 5 is handled too: setUIInfo gives it the first atlas, and on_click
	/// opens the pet detail view with id parsed as an int.
	/// </summary>
	private int type;//1为物品 3为item 4为英雄
	/// <summary>
	/// Category read from mInfo["type"], set only when setUIInfo gets an mInfo with a type;
	/// otherwise it keeps its previous value, 0 at first.
	/// </summary>
	private int itemType;
	private int color;

	public M_CommonIconSelect ()
	{
	}

	public void init(){
		// Handlers are bound by method-name strings, so renaming on_click or either choose handler
		// breaks the binding without a compile error.
		Viewer.IconBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this)));
		Viewer.UnChooseBtn.onClick.Add (new EventDelegate(this,"on_unChooseBtn_click",new EventData(this)));
		Viewer.EnChooseBtn.onClick.Add (new EventDelegate(this,"on_enChooseBtn_click",new EventData(this)));
	}

	public void Destroy(){
	}

	public void on_click(){

		// Branch order matters: type 4 wins over any itemType, and itemType 7, 1 and 11 are
		// checked before type 5. Type 1 with no other match returns with no popup, and every
		// remaining case shows the generic tips with iconInfo.
		if (type == 4) {		
			C_HeroInfo c_HeroInfo = new C_HeroInfo ();
			_root.MVCManagerInc.add_control ("C_HeroInfo", c_HeroInfo);
			Hero hero = _root.heroService.LoadSampleById (id);
			c_HeroInfo.Modeler.SetInfo (hero, 3);
		}else if(itemType == 7){//如果是碎片，弹出英雄的详情
			C_HeroInfo c_HeroInfo = new C_HeroInfo();
			_root.MVCManagerInc.add_control("C_HeroInfo", c_HeroInfo);

			string sql7 = "SELECT * FROM sg_item WHERE id = ?";
			SQLiteQuery qr7 = new SQLiteQuery (_root.ConnDBInc.DB, sql7);
			qr7.Bind(id);
			string combine_id = string.Empty;
			// Keeps the combine_id of the last matching row; with no row it stays empty, and the
			// hero lookup then gets an empty id.
			while (qr7.Step()) {
				combine_id = qr7.GetString ("combine_id");
			}
			qr7.Release();
			
			Hero heroData = _root.heroService.LoadSampleById(combine_id);
			c_HeroInfo.Modeler.SetInfo(heroData,3);
		}else if (itemType == 1) {
			Goods good = _root.BagDataInc.LoadSampleById(id);
			// A positive suit id opens the suit variant; both variants are registered under the
			// same "C_EquipInfo" key.
			if(0<good.getSuit_id()){
				C_SuitEquipInfo ce = new C_SuitEquipInfo();
				_root.MVCManagerInc.add_control("C_EquipInfo", ce);
				ce.Modeler.SetInfo(good, 6);
			} else{
				//打开装备详情界面
				C_EquipInfo c_eInfo = new C_EquipInfo();
				_root.MVCManagerInc.add_control("C_EquipInfo", c_eInfo);
				c_eInfo.Modeler.SetInfo(good, 6);
			}
		}else if(itemType == 11){
			Goods good = _root.BagDataInc.LoadSampleById(id);
			C_TreasureInfo c_tInfo = new C_TreasureInfo();
			_root.MVCManagerInc.add_control("C_TreasureInfo", c_tInfo);
			c_tInfo.Modeler.setInfo(good, -1);
		}else if(type == 5){
			C_PetDetailInfo cPetDetailInfo = new C_PetDetailInfo ();
			_root.MVCManagerInc.add_control ("C_PetDetailInfo", cPetDetailInfo);
			cPetDetailInfo.Modeler.setLookPetInfo (int.Parse (id));
		}else{
			if(type==1){
				return;
			}
			//使用类物品
			C_PropItemTips c_pTips = new C_PropItemTips();
			_root.MVCManagerInc.add_control("C_PropItemTips", c_pTips);
			c_pTips.Modeler.setInfo(iconInfo);
		}
	}

	public void setUIInfo(int type, int color, string icon, string iconbg, int stars, string name, string count, JSONNode mInfo=null)
	{
		// iconInfo, itemType and id are replaced only when mInfo has a type; otherwise values from
		// an earlier call or from setRewardInfo stay.
		if(mInfo!=null && mInfo["type"]!=null){
			iconInfo = mInfo;
			itemType = int.Parse((string)mInfo["type"]);
			id = (string)mInfo["id"];
		}
		this.type = type;
		// The frame is chosen from color, not from the iconbg or stars arguments, which this
		// method doesn't read.
		Viewer.IconBg.spriteName = HeroUtil.getIconBgByStar(color);
		Viewer.Icon.spriteName = icon;
		this.color = color;

		Viewer.Name.text = _root.getTextColorByStars(color) + name;
		Viewer.Nums.text = count;

		Viewer.SuitEffect.SetActive (false);
		Viewer.Tag.gameObject.SetActive (false);

		switch(type){
		case 1:
			Viewer.Icon.atlas = Viewer.Atlas[0];
			if(mInfo != null && mInfo["type"].AsInt == 0){
				Viewer.IconBg.spriteName = "props_6";
			}
			break;
		case 3:
			// Writes the count into the same node kept as iconInfo, so the tips view that on_click
			// opens with iconInfo sees it.
			mInfo["count"] = count;
			//reward里使用item代表装备，碎片，宝箱，符文
			if(itemType == 1 || itemType == 5 || itemType == 14)
			{//装备
				Viewer.Icon.atlas = Viewer.Atlas[2];
				if(mInfo["suit_id"].AsInt>0){
					Viewer.SuitEffect.SetActive(true);
				}
			}else if(itemType == 7){//碎片
				Viewer.Icon.atlas = Viewer.Atlas[1];
				
				Viewer.Tag.spriteName = StringUtil.getTagNameByHeromark(0);
				Viewer.Tag.gameObject.SetActive(true);
			}else if(itemType == 12){
				Viewer.Icon.atlas = Viewer.Atlas[3];
			}else if(itemType == 13){
				Viewer.Icon.atlas = Viewer.Atlas[4];
			}else{//其他物品
				Viewer.Icon.atlas = Viewer.Atlas[0];
			}
			break;
		case 4:
			Viewer.Icon.atlas = Viewer.Atlas[1];
			int heromark = mInfo["heromark"].AsInt;
			if(heromark > 0){
				Viewer.Tag.spriteName = StringUtil.getTagNameByHeromark(heromark);
				Viewer.Tag.gameObject.SetActive(true);
			}
			break;
		case 5://宠物
			Viewer.Icon.atlas = Viewer.Atlas[0];
			break;
		}
	}

	public void setRewardInfo(string reward){

		JSONNode result = StringUtil.getRewardInfo(_root, reward);
		if (result ["mInfo"] ["type"].AsInt == 14 && result ["type"].AsInt == 3) {
			result = setFashionDressIcon (result);
		}
		// Example: "4|1001|1" gives type 4 and id "1001". setUIInfo runs afterwards and replaces
		// id again if mInfo carries a type and id.
		string[] split = reward.Split ("|" [0]);
		id = split [1];
		type = int.Parse(split[0]);
		setUIInfo(type, result["color"].AsInt, result["icon"].Value, result["iconbg"].Value, result["stars"].AsInt, result["name"].Value, result["count"], result["mInfo"]);
	}

	/*设置可选物品单位*/
	public void setRewardInfo (ChooseBag chBag,M_ChooseInReward chooseInReward)
	{
		m_ChooseBag = chBag;
		m_ChooseInReward = chooseInReward;
		// The unchoose button goes to setEnActivedBtn and the choose button to setUnActivedBtn, so
		// the group can toggle this cell's buttons from outside.
		m_ChooseBag.setEnActivedBtn (Viewer.UnChooseBtn);
		m_ChooseBag.setUnActivedBtn (Viewer.EnChooseBtn);
		string reward = chBag.getReward ();
		JSONNode result = StringUtil.getRewardInfo(_root, reward);
		if (result ["mInfo"] ["type"].AsInt == 14 && result ["type"].AsInt == 3) {
			result = setFashionDressIcon (result);
		}
		string[] split = reward.Split ("|" [0]);
		id = split [1];
		type = int.Parse(split[0]);
		setUIInfo(type, result["color"].AsInt, result["icon"].Value, result["iconbg"].Value, result["stars"].AsInt, result["name"].Value, result["count"], result["mInfo"]);
	}

	public void setInfoByGoods(Goods good)
	{
		m_Goods = good;
		Viewer.Icon.spriteName = good.getSmallIcon ();
		Viewer.IconBg.spriteName = "props_"+good.getColor();
		Viewer.Nums.text = good.getCount ().ToString ();
		Viewer.Name.text = good.getName ();
	}

	private JSONNode setFashionDressIcon(JSONNode result){
		// Fashion fields hold two comma-separated variants; the user's gender picks one, and
		// splitFashionJson keeps the part after '|'. The node is changed in place and returned,
		// with icon and name also copied into mInfo.
		int gender = _root.UserInfo["gender"].AsInt;
		string icon = splitFashionJson (result ["icon"].Value, gender);
		string name = splitFashionJson (result ["name"].Value, gender);
		string intro = splitFashionJson (result ["mInfo"] ["intro"].Value, gender);
		string icon2 = splitFashionJson (result ["mInfo"] ["icon2"].Value, gender);
		result ["icon"].Value = icon;
		result ["name"].Value = name;
		result ["mInfo"] ["name"].Value = name;
		result ["mInfo"] ["intro"].Value = intro;
		result ["mInfo"] ["icon1"].Value = icon;
		result ["mInfo"] ["icon2"].Value = icon2;
		return result;
	}
	
	private string splitFashionJson(string oldStr,int gender){
		// Gender 0 selects the second variant, any other value the first. Example: "a|x,b|y" with
		// gender 0 gives "b|y", then "y".
		if (gender == 0) {
			gender = 1;
		} else {
			gender = 0;
		}
		string newStr = oldStr.Split (new char[]{','}) [gender];
		string endStr = newStr.Split (new char[]{'|'}) [1];
		return endStr;
	}

	public void on_enChooseBtn_click ()
	{
		// Other cells are deactivated before this one is marked selected and added to the group.
		// Both fields must have been set by the ChooseBag overload.
		m_ChooseInReward.unActiveOtherBtn ();
		m_ChooseBag.setIsSelected (true);
		m_ChooseInReward.addChBagSelectState (m_ChooseBag);
		Viewer.UnChooseBtn.gameObject.SetActive (true);
		Viewer.EnChooseBtn.gameObject.SetActive (false);

	}

	public void on_unChooseBtn_click ()
	{
		// Undoes on_enChooseBtn_click for this cell only and leaves the other cells as they are.
		m_ChooseBag.setIsSelected (false);
		m_ChooseInReward.removeChBagSelectState (m_ChooseBag);
		Viewer.UnChooseBtn.gameObject.SetActive (false);
		Viewer.EnChooseBtn.gameObject.SetActive (true);
	}
}
