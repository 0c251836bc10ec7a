/*
 * Fills a tips popup for an item. setInfo takes the item's JSON and looks up its database record
 * by id. The record decides the icon atlas and, for a self-select gift, supplies the options to
 * list; the JSON then supplies icon, frame, name, count and intro. setGoodInfo and setGiftInfo
 * fill the same widgets from a Goods object or from loose values. The close button and the
 * background, where present, both remove the popup's controller.
 */
using UnityEngine;
using SimpleJSON;

public class M_PropItemTips : ModelBase {

	public V_PropItemTips Viewer;
	public C_PropItemTips Controler;

	public M_PropItemTips () {
	}

	public void init(){
		// Either button may be missing from the prefab, so each one is bound only when present.
		if (Viewer.CloseBtn != null)
			Viewer.CloseBtn.onClick.Add (new EventDelegate (this, "on_click", new EventData (this)));
		if (Viewer.BgBtn != null)
			Viewer.BgBtn.onClick.Add (new EventDelegate (this, "on_click", new EventData (this)));
	}

	public void on_click(EventData e){
		_root.MVCManagerInc.del_control ("C_PropItemTips");
	}

	public void setInfo(JSONNode info){
		string id = (string)info ["id"];
		JSONNode dbInfo = _root.BagDataInc.getItemInfoById (id);
		if (dbInfo != null) {
			// The atlas follows the database type, not the type in info; with no record, the atlas
			// is left unchanged.
			int t = dbInfo["type"].AsInt;
			if(t == 5){//符文
				Viewer.Icon.atlas = Viewer.Atlas[1];
			}else if(t == 1 || t== 14){//装备type为1
				Viewer.Icon.atlas = Viewer.Atlas[1];
			}else if(t == 7){//英雄碎片
				Viewer.Icon.atlas = Viewer.Atlas[3];
			}else if(t == 12){//礼金
				Viewer.Icon.atlas = Viewer.Atlas[2];
			}else if(t == 13){//礼钻
				Viewer.Icon.atlas = Viewer.Atlas[4];
			}else{
				Viewer.Icon.atlas = Viewer.Atlas[0];
			}
			
			if(t == 15){//自选礼包
				SetSelectGift(dbInfo);
			}
		
		}
		int color = info ["color"].AsInt;
		Viewer.Icon.spriteName = (string)info ["icon1"];
		// An empty or missing count is shown as 1.
		if (info ["count"] == string.Empty || info ["count"] == null) {
			Viewer.Num.text = "1";
		} else {
			Viewer.Num.text = (string)info ["count"];
		}
		Viewer.IconBg.spriteName = HeroUtil.getIconBgByStar (color);
		Viewer.Name.text = _root.getTextColorByStars (color) + (string)info ["name"];
		Viewer.Intro.text = (string)info ["intro"];
	}
	
	public void setGoodInfo(Goods good){
		int color = good.getColor ();
		Viewer.Icon.spriteName = good.getSmallIcon ();
		Viewer.IconBg.spriteName = HeroUtil.getEquipIconBgSprite (color);
		Viewer.Name.text = _root.getTextColorByStars (color) + good.getName ();
		Viewer.Intro.text = good.getIntro ();
		Viewer.Num.text = _root.getLanguageByCode (10142)+good.getCount (); 
	}
	
	public void setGiftInfo(int type, int color, int stars, string name, string icon, string intro, string count, int itemType, bool isSuit){
		if (isSuit) {
			Viewer.SuitEffect.SetActive (true);
		}
		// The atlas indices here differ from those in setInfo. A type of 4 is applied last and
		// overrides the item-type choice; with neither, the current atlas stays.
		if (itemType == 1 || itemType == 5 || itemType==14) {
			Viewer.Icon.atlas = Viewer.Atlas [0];
		}
		if (type == 4) {
			Viewer.Icon.atlas = Viewer.Atlas [1];
		}
		Viewer.Icon.spriteName = icon;
		Viewer.IconBg.spriteName = HeroUtil.getEquipIconBgSprite (color);
		Viewer.Name.text = _root.getTextColorByStars (color) + name;
		Viewer.Intro.text = intro;
		Viewer.Num.text = _root.getLanguageByCode (10142)+count; 
	}

	//打开的是自选礼包
	private void SetSelectGift(JSONNode goodData){
		string dtCombine = goodData ["rewarddata"].Value;
		// Each comma-separated entry is one reward string, drawn by a C_CommonIcon at 80% scale.
		// An empty value leaves the popup in its plain layout.
		if (dtCombine != null && dtCombine != string.Empty) {
			string[] arr = dtCombine.Split (new char[]{ ',' });
			int len = arr.Length;
			Transform parent_trf = Viewer.Grid.transform;
			//icon参数： 小型
			for (int i = 0; i < len; i ++) {
				Transform trf = Instantiate (Viewer.IconTrsf) as Transform;
				trf.parent = parent_trf;
				trf.localPosition = Vector3.zero;
				Vector3 scal = new Vector3(0.8f,0.8f,0.8f);
				trf.localScale = scal;
				C_CommonIcon c_icon = new C_CommonIcon ();
				c_icon.Build (trf.gameObject, transform);
				c_icon.Modeler.setRewardInfo(arr[i]);
			}
			Viewer.Grid.Reposition ();
			Viewer.ScrollView.ResetPosition ();
			//调整shuoming文本大小和显示位置
			Viewer.Bg.height = 480;
			Viewer.SVCollider.SetActive (true);
			Viewer.ScrollView.gameObject.SetActive (true);
			Viewer.TextSV.localPosition = new Vector3 (60, -180,0);
		}
	}

}
