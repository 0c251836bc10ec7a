using UnityEngine;
using SimpleJSON;

/// <summary>
/// Guild shop: the player's money and guild contribution. The goods list and exchanges need
/// requests whose codes the game never names, so they are not sent.
/// </summary>
public class M_GuildShop : ModelBase
{
	public V_GuildShop Viewer;
	public C_GuildShop Controler;

	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		(_root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain).refrashGuildStatus(6);
		JSONNode user = _root.UserInfo;
		Viewer.Power.text = user["strength"];
		Viewer.Coin.text = StringUtil.copperTranslate(user["copper"]);
		Viewer.Gold.text = user["gold"];
		Viewer.Level.text = _root.GuildInfo["teaminfo"]["storelevel"];
		Viewer.CurContribute.text = _root.GuildInfo["teammemberinfo"]["worth"];
	}

	public void sendCodeExchange(string id)
	{
	}

	public void on_close_click()
	{
		_root.MVCManagerInc.add_control("C_GuildMain", null);
		_root.MVCManagerInc.del_control("C_GuildShop");
	}

	public void Destroy()
	{
	}
}
