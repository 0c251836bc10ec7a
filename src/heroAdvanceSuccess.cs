/*
 * Popup shown after a hero advances or awakens its fate. initData compares the hero's stats one
 * forward level below and at the current level. initFateData compares the bonuses of the current
 * and next "sg_fate" rows. Closing runs an optional callback, asks the event center to check the
 * next node, then destroys the popup.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class HeroAdvanceSuccess : MonoBehaviour
{
	public UITexture RoleIcon;
	public GameObject[] Stars;
	public MVCEventTrigger CloseBtn;
	public UILabel[] OldProperty;
	public UILabel[] NewProperty;
    public GameObject AdvancePic, JuexingPic;
    public UISprite FateTitle;
    public UILabel[] AttrNames;

    /// <summary>
    /// Optional callback, invoked on close before the popup is destroyed.
    /// </summary>
    public OnCloseEvent onCloseClick;
    private MainCore _root;

	public delegate void OnCloseEvent();
	public void initData(Hero heroinfo,MainCore root)
	{
		_root = root;

		// Bound by method name through EventDelegate, so renaming on_close_click breaks the
		// button.
		CloseBtn.onClick.Add (new EventDelegate (this, "on_close_click", new EventData(this, null)));

		RoleIcon.mainTexture = SceneConfig.instance ().LoadTexture ("DialogHead/"+heroinfo.getQuanjiangpic2(),"GeneralsAdvanced");
		RoleIcon.MakePixelPerfect ();
		
		int HeroStar = heroinfo.getStars (); //当前武将星级
		
		for (int i = 0, maxi = Stars.Length; i < maxi; i++) 
		{
			// Only stars below the hero's star count are switched on; with 3 stars, Stars[0..2]
			// show.
			if (i < HeroStar)
			{
				Stars[i].SetActive(true);
			}
		}
		
		//突破前等级
        System.Collections.Generic.List<Hero> herolistArray = _root.heroService.getAllHerosPositionGreaterThanZero();
		// Temporarily lowers the forward level so the old column reflects the pre-advance level,
		// e.g. 5 becomes 4; it is raised back before the new column is filled.
		heroinfo.setForwardlevel (heroinfo.getForwardlevel () - 1);

		OldProperty [0].text = heroinfo.getForwardlevel ().ToString ();
		OldProperty [1].text = HeroUtil.caculate_hp(heroinfo,herolistArray).ToString ();
		OldProperty [2].text = HeroUtil.caculate_atk (heroinfo, herolistArray).ToString ();
        OldProperty[3].text = HeroUtil.caculate_def(heroinfo, herolistArray).ToString();
        OldProperty[4].text = HeroUtil.caculateMagicDef(heroinfo, herolistArray).ToString();
		
		//突破后等级
		heroinfo.setForwardlevel (heroinfo.getForwardlevel () + 1);
		NewProperty [0].text = heroinfo.getForwardlevel ().ToString ();
        NewProperty [1].text = HeroUtil.caculate_hp(heroinfo, herolistArray, false).ToString();
        NewProperty[2].text = HeroUtil.caculate_atk(heroinfo, herolistArray, false).ToString();
        NewProperty[3].text = HeroUtil.caculate_def(heroinfo, herolistArray, false).ToString();
        NewProperty[4].text = HeroUtil.caculateMagicDef(heroinfo, herolistArray,false).ToString();
	}
	
	public void initFateData(Hero heroinfo, MainCore root)
    {
        _root = root;

        AdvancePic.SetActive(false);
        JuexingPic.SetActive(true);

		CloseBtn.onClick.Add (new EventDelegate (this, "on_close_click", new EventData(this, null)));
        // The collider stays off until activeCloseBtn re-enables it 1.5 seconds later, so the
        // popup cannot be closed at once.
        CloseBtn.GetComponent<BoxCollider>().enabled = false;

		RoleIcon.mainTexture = SceneConfig.instance ().LoadTexture ("DialogHead/"+heroinfo.getQuanjiangpic2(),"GeneralsAdvanced");
		RoleIcon.MakePixelPerfect ();

        JSONNode data = _root.getData("sg_fate",heroinfo.getFateLevel());
        // The next fate row is looked up by the current row's next_id.
        JSONNode dataNext = _root.getData("sg_fate",data["next_id"].Value);
        string[][] abilityArrlast = StringUtil.str2Array(data["abilitydata"].Value);
        string[][] abilityArrNext = StringUtil.str2Array(dataNext["abilitydata"].Value);
        
        OldProperty[0].text = heroinfo.getFateLevel();
        AttrNames[0].text = _root.getLanguageByCode(11082) + ":";
        for (int i = 0; i < abilityArrlast.Length; i++)
        {
            // Row zero holds the level, so each ability pair fills row i + 1, with its type turned
            // into a bonus name.
            AttrNames[i + 1].text = HeroUtil.getBounsNameByType(int.Parse(abilityArrlast[i][0])) ;
            // Integer division by 100, so 1550 shows as "15%".
            OldProperty[i + 1].text = (int.Parse(abilityArrlast[i][1]) / 100).ToString() + "%";
        }

        NewProperty[0].text = dataNext["id"].Value;
        for (int i = 0; i < abilityArrNext.Length; i++)
        {
            NewProperty[i + 1].text = (int.Parse(abilityArrNext[i][1]) / 100).ToString() + "%";
        }

        StartCoroutine(activeCloseBtn());
	}

    IEnumerator activeCloseBtn()
    {
        yield return new WaitForSeconds(1.5f);
        CloseBtn.GetComponent<BoxCollider>().enabled = true;
    }

	private void on_close_click()
	{

		if (onCloseClick != null)
        {
            onCloseClick();
		}

        // Sent after the callback and before the popup is destroyed.
        EventCenter.instance().asyn_send(this, "checkNextNode", null);

        DestroyObject(gameObject);
	}
}
