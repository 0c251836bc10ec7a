/*
 * Shows one pending guild application and forwards the agree or reject choice for that applicant
 * to the guild member model, using the user id saved by initData.
 */
using UnityEngine;
using SimpleJSON;

public class GuildAuditItem : MonoBehaviour
{
	public MVCEventTrigger AgreenBtn;
	public MVCEventTrigger RejectBtn;

	public UISprite RoleIcon;
	public UISprite RoleIconBg;
	public UILabel Name;
	public UILabel Level;
	public UILabel Fight;
	public UILabel ArenaRank;

	private MainCore _root;
	private int userid;
	// Use this for initialization
	void Awake ()
    {
        // Handlers are bound by method name, so renaming the private handlers breaks the buttons.
        AgreenBtn.onClick.Add(new EventDelegate(this, "on_agreen_click"));
        RejectBtn.onClick.Add(new EventDelegate(this, "on_reject_click"));
	}

    private void on_agreen_click()
    {
        var model = _root.MVCManagerInc.get_model("C_GuildMember") as M_GuildMember;
        model.OnAuditClick("agree", userid);
    }

    private void on_reject_click()
    {
        var model = _root.MVCManagerInc.get_model("C_GuildMember") as M_GuildMember;
        model.OnAuditClick("reject", userid);
    }

	/// <summary>
	/// Must run before any click, because the handlers read _root and userid set here.
	/// </summary>
	public void initData(JSONNode data, MainCore root)
	{
		_root = root;
		JSONNode userinfo = data["userinfo"];
		RoleIcon.spriteName = HeroUtil.getUserIconSpriteName(userinfo["gender"].AsInt);
		Name.text = userinfo["nickname"];
		Level.text = userinfo["level"];
		Fight.text = userinfo["strength"];
        // Arena rank is a fixed text, not read from data.
        ArenaRank.text = "10";
		userid = userinfo["user_id"].AsInt;
	}
}
