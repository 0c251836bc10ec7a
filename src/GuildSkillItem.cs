/*
 * Shows one guild skill with its current and next-level bonus, the cost of the next level, and an
 * upgrade or promote button depending on type. SetInfo stores the row's data and calls
 * RefreshData, which computes the texts and needCost and then sets the button state. A click
 * checks needCost against the matching resource and sends the level-up request, first recording
 * the row index and skill name on the guild skill model.
 */
using UnityEngine;
using SimpleJSON;

public class GuildSkillItem : MonoBehaviour {
    public UISprite Icon;
    public UISprite IconBg;
    public UILabel SkillName;
	public UILabel CurrentLv;
	public UILabel CurrentProperty;
	public UILabel NextLvProperty;
	public UILabel CostExp;
	public MVCEventTrigger UpgradeBtn;
	public MVCEventTrigger PromoteBtn;
	public GameObject HasLimitObj;
	public GameObject GuildExpObj;
    public GameObject SelfExpObj;
	public GameObject NextPropertyObj;
	public GameObject CostExpObj;

	private string teamSkillId;
	private MainCore root;
    private JSONNode skillData;
    private string skillName;
	private int _index = -1;
	/// <summary>
	/// Set by RefreshData and read by send_to_Php, so it reflects the most recent refresh.
	/// </summary>
	private int needCost;
    void Awake ()
    {
        UpgradeBtn.onClick.Add(new EventDelegate(this, "on_UpgradeBtn_click"));
        PromoteBtn.onClick.Add(new EventDelegate(this, "on_PromoteBtn_click"));
    }

    public void SetInfo(JSONNode jsonData,JSONNode skillData, int type, int index)
    {
		_index = index;
        root = SceneConfig.instance()._root;
        teamSkillId = jsonData["id"].Value;
        this.skillData = skillData;
        Icon.spriteName = skillData["icon"].Value;
        IconBg.spriteName = HeroUtil.getIconBgByStar(skillData["color"].AsInt);
        RefreshData(jsonData, type);
        // Set after RefreshData because skillName is only filled there.
        SkillName.text = skillName;
    }

    private void RefreshButtonState(bool isCurrentMaxLv, int type,bool isMax)
    {
        // Reaching the level-up table's max hides both buttons and shows the limit marker,
        // whatever type is.
        if (isMax)
        {
            UpgradeBtn.gameObject.SetActive(false);
            PromoteBtn.gameObject.SetActive(false);
            HasLimitObj.SetActive(true);
        }
        else
        {
            if (type == 0)
            {
                UpgradeBtn.gameObject.SetActive(true);
                PromoteBtn.gameObject.SetActive(false);
                HasLimitObj.SetActive(false);
                changeBtnColor(UpgradeBtn, isCurrentMaxLv);
            }
            if (type == 1)
            {
                UpgradeBtn.gameObject.SetActive(false);
                PromoteBtn.gameObject.SetActive(true);
                HasLimitObj.SetActive(false);
                changeBtnColor(PromoteBtn, isCurrentMaxLv);
            }
        }
    }

    private void changeBtnColor(MVCEventTrigger button, bool isGray)
    {
        // Disabling the collider stops the button receiving clicks while isGray; the tint used is
        // blue.
        button.GetComponent<BoxCollider>().enabled = !isGray;
        if (isGray)
        {
            button.GetComponent<UISprite>().color = Color.blue;
        }
        else
        {
            button.GetComponent<UISprite>().color = Color.white;
        }
    }
    public void RefreshData(JSONNode jsonData,int type)
    {
        skillName = skillData["name"].Value;
        string requeueId = string.Empty;
        string showPropertyPre = root.getLanguageByCode(11110);
        // abilitydata holds a key and a per-level value separated by '|'; the bonus scales
        // linearly with level.
        string[] abilitydata = skillData["abilitydata"].Value.Split('|');
        int currentLevel = jsonData["level"].AsInt;
        int maxLevel = jsonData["maxlevel"].AsInt;
        float onelevelProperty = float.Parse(abilitydata[1]);
        float currentLevelProperty = onelevelProperty*currentLevel;
        float nextLevelProperty = 0;
        // At a non-zero maxlevel the next value repeats the current one, since there is no next
        // level.
        if (currentLevel == maxLevel&&maxLevel!=0)
        {
            nextLevelProperty = currentLevelProperty;
        }
        else
        {
            nextLevelProperty = onelevelProperty * (currentLevel + 1);
        }
        var tempKey = int.Parse(abilitydata[0]);
        // Keys of 10 or more are shown as percentages scaled by 0.01: a per-level value of 50 at
        // level 2 gives +1% now and +1.5% next.
        if (tempKey >= 10)
        {
            currentLevelProperty *= 0.01f;
            nextLevelProperty *= 0.01f;
            CurrentProperty.text = showPropertyPre + skillName + " +" + currentLevelProperty + "%";
            NextLvProperty.text = showPropertyPre + skillName + " +" + nextLevelProperty + "%";
        }
        else
        {
            CurrentProperty.text = showPropertyPre + skillName + " +" + currentLevelProperty;
            NextLvProperty.text = showPropertyPre + skillName + " +" + nextLevelProperty;
        }
        CurrentLv.text = jsonData["level"].Value + " / " + jsonData["maxlevel"].Value;

        // Type 0 takes costs from cost_id and shows the personal exp icon; any other type uses
        // levelup_id with the guild exp icon.
        if (type == 0)
        {
            requeueId = skillData["cost_id"].Value;
			SelfExpObj.SetActive(true);
            GuildExpObj.SetActive(false);
        }
        else
        {
            requeueId = skillData["levelup_id"].Value;
            SelfExpObj.SetActive(false);
			GuildExpObj.SetActive(true);
        }
        JSONNode jsonLevelUpTable = root.getData("sg_levelup", requeueId);
        if (currentLevel <= maxLevel)
        {
            // The next level's cost is the column after the current level, e.g. level 3 reads lv4;
            // the check also passes when level equals maxlevel.
            needCost = jsonLevelUpTable["lv" + (currentLevel + 1)].AsInt;
            CostExp.text = needCost.ToString();
            NextPropertyObj.SetActive(true);
            CostExpObj.SetActive(true);
        }
        else
        {
            NextPropertyObj.SetActive(false);
            CostExpObj.SetActive(false);
        }
		int jsonLevelUpTableMaxLevel = jsonLevelUpTable["maxlevel"].AsInt;
		// Two limits are used: the table's maxlevel hides the buttons, while the row's maxlevel
		// only greys them.
		bool isMax = (currentLevel >= jsonLevelUpTableMaxLevel);
        RefreshButtonState(currentLevel >= maxLevel,type,isMax);
    }

    private void send_to_Php(int type,string treamSkillId)
    {
		// Type 0 compares needCost with the member's own worth and type 1 with the guild's exp;
		// too little shows tip 3804 and sends nothing.
		int currentHasCost = 0;
        if (type == 0)
        {
			currentHasCost = root.GuildInfo["teammemberinfo"]["worth"].AsInt;
        }
        else 
        {
			currentHasCost = root.GuildInfo["teaminfo"]["exp"].AsInt;
        }
		if (currentHasCost<needCost)
		{
			StringUtil.showSystemTip(3804);
			return;
		}
		var model = root.MVCManagerInc.get_model("C_GuildSkill") as M_GuildSkill;
		// Index and skill name are stored on the model before the request goes out.
		model.SetRecodeItemIndex(_index);
		model.setSkillName(skillName);
        JSONNode code = new JSONClass();
        if (type == 0)
        {
            code["code"] = "36-47";
        }
        else 
        {
            code["code"] = "36-46";
        }
        code["data"]["teamskill_id"] = treamSkillId;
        root.NetProxyInc.send_to_socket_php(code,true);
    }

    /// <summary>
    /// Only the button matching the refreshed type is visible, so needCost came from the same cost
    /// table this check uses.
    /// </summary>
    private void on_UpgradeBtn_click()
    {
        send_to_Php(0, teamSkillId);
    }

    private void on_PromoteBtn_click()
    {
        send_to_Php(1, teamSkillId);
    }
}
