/*
 * Shows one rival entry from a JSON array. On a click it sends a round-1 29-4 request to the
 * battle proxy, first creating and registering that proxy if no C_BattleProxy model exists. The
 * ids are kept as strings and sent as JSON strings.
 */
using UnityEngine;

/*
 * help_user_id		外星币矿强夺英雄ID
 * username			外星币矿强夺玩家昵称
 * userlevel		外星币矿强夺玩家等级
 * style			外星币矿强夺婴雄图标——【敌人的图标敌人异化体会图标为1，人类显示为0】
 * location			外星币矿强夺位置—【1、好友位置；2、陆战队长位置】
 * flying_id		外星币矿强夺矿地ID——【用于查看】
 * send_user_id		外星币矿强夺英雄ID——【矿主id】
 * fightvalue		外星币矿强夺玩家战力
*/
using SimpleJSON;

public class MineralRabItem : MonoBehaviour {
	public UISprite IconBg;
	public UISprite HeadIcon;
	public UILabel Name;
	public UILabel Level;
	public UILabel FightValue;
	public MVCEventTrigger RabBtn;
	private MainCore _root;
	
	private string flying_id;
	private string location;
	private string help_user_id;
	private string send_user_id;

	private void init(){
		RabBtn.onClick.Add(new EventDelegate(this, "on_RabBtn_click",new EventData(this)));
		_root = SceneConfig.instance()._root;
	}
	/// <summary>
	/// Array indices: 0 helper id, 1 name, 2 level, 3 style, 5 fight value. Style drives the icon
	/// background, the head sprite and the name colour through HeroUtil.
	/// </summary>
	public void setInfo(JSONNode jsonData,string flying_id,string local,string fight_id)
	{

		init();
		this.flying_id=flying_id;
		location=local;
		help_user_id=jsonData [0].Value;
		send_user_id=fight_id;
		int styleId=jsonData[3].AsInt;//1：敌方，看到敌方的兵器异化体图标，0:人类 ，看到敌方兵器师图标。
		IconBg.spriteName = HeroUtil.getUserIconBgColor (styleId);
		HeadIcon.spriteName=HeroUtil.getUserIconSpriteName(styleId);
		Name.text = HeroUtil.getUserNameColor(styleId) + jsonData [1].Value;
		Level.text=jsonData[2].Value;
		FightValue.text=jsonData[5].Value;
	}
	
	private void on_RabBtn_click(){
		JSONNode json_data=new JSONClass();
		json_data["code"]="29-4";  
		json_data["round"].AsInt=1;
		json_data["flying_id"]=flying_id;
		json_data["location"]=location;
		json_data["help_user_id"]=help_user_id;
		json_data["send_user_id"]=send_user_id;
		// An existing proxy is reused, so repeated clicks send to the same C_BattleProxy.
		if (_root.MVCManagerInc.get_model("C_BattleProxy") == null) {
			C_BattleProxy MineralBattleProxyControler =new C_BattleProxy();
			_root.MVCManagerInc.add_control("C_BattleProxy",MineralBattleProxyControler);
		}

		_root.MVCManagerInc.send("C_BattleProxy","get_data",json_data);
	}
}
