/*
 * Drives one cell of the atlas grid. setInfo fills the icon, name and background from an ItemInfo
 * and greys out items the player does not own. init must run before setInfo or any input, because
 * it registers the press and release handlers and caches _root for on_click and doPressMethod.
 * Update times each press: a quick release opens a detail screen, and a one-second hold sends
 * currentInfo to the M_Atlas model.
 */
using UnityEngine;

public class AtlasItem : MonoBehaviour
{
	//基本类型
	public UISprite Icon;
	public UIAtlas[] IconAtlas;
	public UISprite IconBg;
	public UISprite Tag;
	public UILabel Name;
	public UISprite FocusBg;
	public GameObject SuitEffect;
	//点击事件
	public MVCEventTrigger IconBtn;

	private MainCore _root;
	private string type;
	/// <summary>
	/// M_AtlasItemList compares this against the ids in a long-press list to decide which cells to
	/// highlight.
	/// </summary>
	public string id;
	private ItemInfo currentInfo;

	private float pressTime;
	private bool isPressing;

	public void init()
	{
		IconBtn.onPress.Add (new EventDelegate (this, "on_Press_click", new EventData (this, null)));
		IconBtn.onRelease.Add (new EventDelegate (this, "on_Release_click", new EventData (this, null)));
		_root = SceneConfig.instance ()._root;
	}

	public void setInfo(ItemInfo itemInfo)
	{
		currentInfo = itemInfo;
		type = itemInfo.type;
		id = itemInfo.id;
		int colors = itemInfo.color;
		// Only hero, equip and treasure change the atlas, using slots 0, 1 and 2 of IconAtlas; any
		// other type keeps the atlas already set.
		switch (type)
		{
		case "hero" :
			Icon.atlas = IconAtlas[0];
			if(itemInfo.heromark>0)
			{
				Tag.spriteName = StringUtil.getTagNameByHeromark(itemInfo.heromark);
				Tag.gameObject.SetActive(true);
			}
			break;
		case "equip" :
			Icon.atlas = IconAtlas[1];
			if(itemInfo.suit_id > 0)
			{
				SuitEffect.SetActive(true);
			}
			break;
		case "treasure" :
			Icon.atlas = IconAtlas[2];
			break;
			
		}
		//赋值imageSprite
		Icon.spriteName = itemInfo.headPic;
		//赋值名字及颜色
		Name.text = HeroUtil.getTextColorBgStar(colors)+ itemInfo.name;

		IconBg.spriteName =HeroUtil.getIconBgByStar(colors);
		//灰化处理
		if (!itemInfo.isHas) 
		{			
			changeGray (itemInfo.name);
		}

	}

	private void on_click()
	{
		switch (type) 
		{
		case "hero":
			C_HeroInfo heroInfo = new C_HeroInfo();
			_root.MVCManagerInc.add_control ("C_HeroInfo", heroInfo);
			Hero hero = _root.heroService.LoadSampleById(id);
			heroInfo.Modeler.SetInfo (hero,3);
			break;
		case "equip":
			Goods equip = _root.BagDataInc.LoadSampleById(id);
			if(0 < equip.getSuit_id())
			{
				C_SuitEquipInfo suitInfo = new C_SuitEquipInfo();
				_root.MVCManagerInc.add_control ("C_EquipInfo", suitInfo);
				suitInfo.Modeler.SetInfo(equip,6);
			}
			else
			{
				C_EquipInfo st = new C_EquipInfo();
				_root.MVCManagerInc.add_control ("C_EquipInfo", st);
				st.Modeler.SetInfo(equip,6);
			}
			break;
		case "treasure":
		{
			Goods treasure = _root.BagDataInc.LoadSampleById(id);
			C_TreasureInfo info = new C_TreasureInfo();
			_root.MVCManagerInc.add_control ("C_TreasureInfo",info);
			info.Modeler.setInfo(treasure,-1);
			break;
		}
		}

	}

	//灰化处理
	private void changeGray(string name)
	{
		Icon.color = Color.blue;
		IconBg.spriteName = "props_2";
		Name.text = name;		
		Tag.color = Color.blue;
	}

	/// <summary>
	/// Passing true shows the focus background, red when isSelf and white otherwise; passing false
	/// only hides it and leaves its colour.
	/// </summary>
	public void hideFocusBg(bool isHide, bool isSelf=false)
	{
		FocusBg.gameObject.SetActive(isHide);
		if(isHide)
		{
			if(isSelf)
			{
				FocusBg.color = Color.red;
			}
			else
			{
				FocusBg.color = Color.white;
			}

		}
	}

	private void doPressMethod()
	{
		M_Atlas atlas = _root.MVCManagerInc.get_model("C_Atlas") as M_Atlas;
		atlas.setLongPressData(currentInfo);
	}

	private void on_Press_click()
	{
		pressTime = 0;
		isPressing = true;
	}

	private void on_Release_click()
	{
		// A release counts as a click only after a press shorter than 0.2 seconds that at least
		// one Update measured; if no Update has run, pressTime is still 0 and nothing happens.
		if(isPressing && pressTime > 0 && pressTime < 0.2f)
		{
			on_click();
		}
		isPressing = false;
	}

	void Update()
	{
		if(isPressing)
		{
			pressTime += Time.deltaTime;
			// After one second the press ends here, so the later release is not also taken as a
			// click.
			if(pressTime >= 1)
			{
				isPressing = false;
				doPressMethod();
			}
		}
	}

}
