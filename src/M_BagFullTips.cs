/*
 * Shows a bag-full popup and routes the player to the bag that fits the screen the popup came
 * from. setInfo stores that screen code, labels the bag button for it and fills the tip text.
 * Pressing the bag button runs jumpToBag, which maps the same code to one opener method. Each
 * opener returns early with a system tip if its module flag is off. Otherwise it sets
 * BagParam.bagType, opens the target control and clears that module's red-dot count. The refine
 * button opens the refine control, and the close button removes this control.
 */
using UnityEngine;

/*
 * 背包满了提示 提示打开哪个背包
 * 
 * */
public class M_BagFullTips : ModelBase {

	public C_BagFullTips Controler;
	public V_BagFullTips Viewer;
	
	private int m_comingType;       // emun
	
	private string[] BtnNames;
	
	/// <summary>
	/// Handlers are bound by method-name strings, so renaming any on_*_click method silently
	/// unbinds its button. Viewer must already be assigned, which the controller does before
	/// calling init.
	/// </summary>
	public void init () 
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click",new EventData(this,null)));
		Viewer.RefineCenterBtn.onClick.Add(new EventDelegate(this, "on_RefineCenterBtn_click",new EventData(this,null)));
		Viewer.BagBtn.onClick.Add(new EventDelegate(this, "on_BagBtn_click",new EventData(this,null)));
	}
	
	public void Destroy () {
		
	}
	
	/// <summary>
	/// comingTag must use the same codes in setBtnInfo and jumpToBag. A value outside 0 to 7 leaves
	/// the button label unchanged and makes the bag button do nothing.
	/// </summary>
	public void setInfo(int comingTag)
	{
		m_comingType = comingTag;
		
		// Runs before the tip is formatted, because the tip reads BagBtnTxt.text. Calling it later
		// would put a stale or empty label into the tip.
		setBtnInfo();

		Viewer.Tips.text = string.Format(_root.getLanguageByCode(1029),
		                                 _root.UserInfo["nickname"].Value,
		                                 Viewer.BagBtnTxt.text);
	}
	
	// 设置按钮显示
	private void setBtnInfo()
	{
		// Every case formats language code 1034 with a per-screen language code. Cases 2, 4, 5 and
		// 7 also hide the refine button, so only the bag button shows.
		switch (m_comingType) {
		case 0: // 名录
			Viewer.BagBtnTxt.text = string.Format(_root.getLanguageByCode(1034),_root.getLanguageByCode(10187));
			break;
		case 1:	// 装备主界面
			Viewer.BagBtnTxt.text = string.Format(_root.getLanguageByCode(1034),_root.getLanguageByCode(10136));
			break;
		case 2:	// 装备
			moveTheBtn();
			Viewer.BagBtnTxt.text = string.Format(_root.getLanguageByCode(1034),_root.getLanguageByCode(10535));
			break;
		case 3:	// 关卡
			Viewer.BagBtnTxt.text = string.Format(_root.getLanguageByCode(1034),_root.getLanguageByCode(10058));
			break;
		case 4:	// 猎魂界面
			moveTheBtn();
			Viewer.BagBtnTxt.text = string.Format(_root.getLanguageByCode(1034),_root.getLanguageByCode(10533));
			break;
		case 5:	// 神灵 //修改 听政后改成（-取经）
			moveTheBtn();
            Viewer.BagBtnTxt.text = string.Format(_root.getLanguageByCode(1034),_root.getLanguageByCode(1033));
			break;
		case 6:	// 道具
			Viewer.BagBtnTxt.text = string.Format(_root.getLanguageByCode(1034),_root.getLanguageByCode(10138));
			break;
		case 7:	// 装备碎片
			moveTheBtn();
			Viewer.BagBtnTxt.text = string.Format(_root.getLanguageByCode(1034),_root.getLanguageByCode(10137));
			break;
		default:
			break;
		}
	}
	
	
	// 只有一个钮时 自动移动位置
	private void moveTheBtn()
	{
		Viewer.RefineCenterBtn.gameObject.SetActive(false);
		// With the refine button hidden, the bag button moves to local x 0, y -55 so the single
		// button is centered.
		Viewer.BagBtn.transform.localPosition = new Vector3(0f,-55f,0f);	// 背包按钮位置
	}
	
	
	
	// 跳转到背包界面
	private void jumpToBag()
	{
		// Each case here must stay in step with the same case in setBtnInfo. For example, code 2
		// labels the button with language code 10535 and opens propBag.
		switch (m_comingType) {
		case 0: // 名录
			heroBag();
			break;
		case 1:	// 装备主界面
			equipBag();
			break;
		case 2:	// 装备     10535
			propBag();
			break;
		case 3:	// 关卡	10058
			treasureBag();
			break;
		case 4:	// 猎魂界面， 特殊处理
			gemBag();
			break;
		case 5:	// 神灵	//修改 听政后改成取经 10274
			artifactBag();
			break;
		case 6:	// 道具 10138
			fashionBag();
			break;
		case 7:	// 装备碎片
			equipPieceBag();
			break;
		default:
			break;
		}
	}
	
	// 名录界面
	private void heroBag()
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Generals"]);
		// Sends checkNextNode asynchronously after opening the control, the same step
		// on_RefineCenterBtn_click takes.
		EventCenter.instance().asyn_send (this, "checkNextNode", null);
        _root.RedModeulesInfo["hero"].AsInt = 0;       // 取消红点
	}
	
	private void equipBag()
	{
		// Every opener starts with this gate. If the module flag is false, the player gets tip
		// 10071 and nothing opens or changes.
		if(!_root.Modules["equip"].AsBool){
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}
		
		BagParam.bagType = BagType.EQUIP;	// 装备
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["EquipBag"]);
        _root.RedModeulesInfo["equip"].AsInt = 0;       // 取消红点
	}
	
	private void propBag()
	{
		if(!_root.Modules["bag"].AsBool){
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}
		
		BagParam.bagType = 10;	// tagType 10道具，11武器（兵器），12防具（坐骑），14时装
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Bag"]);
        _root.RedModeulesInfo["props"].AsInt = 0;       // 取消红点
	}
	
	private void treasureBag()
	{
		if(!_root.Modules["bag"].AsBool){
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}
		
		BagParam.bagType = 11;
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Bag"]);
        _root.RedModeulesInfo["props"].AsInt = 0;       // 取消红点
	}
	
	// 防具（猎魂界面）与 武器是一个模块
	private void gemBag()
	{
		if(!_root.Modules["fightsoul"].AsBool){
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}
		
		if (SceneConfig.instance().checkSystemOpen(SystemType.WarSoul, true))
        {
		    // The control must be added first, because the get_model lookup on the next line needs
		    // it to exist before on_ChooseFightSoul_click can be called.
		    _root.MVCManagerInc.add_control_json(_root.MVCConfig["HunterSoul"]);
		    (_root.MVCManagerInc.get_model("C_HunterSoul") as M_HunterSoul).on_ChooseFightSoul_click(null);
        }
	}
	
	private void artifactBag()
	{
		if(!_root.Modules["pet"].AsBool){
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}
		
		// This is a second check after the module flag. If checkSystemOpen fails, the pet control
		// is not opened and the red dot stays.
		if (SceneConfig.instance().checkSystemOpen(SystemType.Pet, true))
        {
		    _root.MVCManagerInc.add_control_json(_root.MVCConfig["PetMain"]);
		    (_root.MVCManagerInc.get_model("C_PetMain") as M_PetMain).on_PetBagBtn_click(null);
            _root.RedModeulesInfo["pet"].AsInt = 0;       // 取消红点
        }
		
	}
	
	private void fashionBag()
	{
		if(!_root.Modules["equip"].AsBool){
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}
		
		BagParam.bagType = 14;	// 服饰 装备的一个模块
		// After opening, calling on_BtnMenuClick with "2" switches the equip bag to a tab.
		// equipPieceBag does the same with "1".
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["EquipBag"]);
		(_root.MVCManagerInc.get_model("C_EquipBag") as M_EquipBag).on_BtnMenuClick(new EventData(this,"2"));
        _root.RedModeulesInfo["equip"].AsInt = 0;       // 取消红点
	}
	
	// 装备碎片
	private void equipPieceBag()
	{
		if(!_root.Modules["equip"].AsBool){
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}
		
		BagParam.bagType = 5;	// 装备碎片 装备的一个模块
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["EquipBag"]);
		(_root.MVCManagerInc.get_model("C_EquipBag") as M_EquipBag).on_BtnMenuClick(new EventData(this,"1"));
        _root.RedModeulesInfo["equip"].AsInt = 0;       // 取消红点
	}
	
	// 关闭界面 不做任何操作
	private void on_CloseBtn_click()
	{
		_root.MVCManagerInc.del_control("C_BagFullTips");
	}
	
	// 提升
	private void on_RefineCenterBtn_click()
	{
		// Uses the same module-flag gate as the openers, then checkSystemOpen for Refine, before
		// opening the refine control.
		if(!_root.Modules["refund"].AsBool){
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}
		
		if ( SceneConfig.instance().checkSystemOpen(SystemType.Refine,true))
        {
		    _root.MVCManagerInc.add_control_json(_root.MVCConfig["Refine"]);
		    EventCenter.instance().asyn_send (this, "checkNextNode", null);
        }
	}
	
	private void on_BagBtn_click()
	{
		jumpToBag();
	}
}
