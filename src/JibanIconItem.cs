/*
 * Shows one hero slot as filled, with the add marker, or with JiesuoObj. Build must run first to
 * store the root and wire both buttons, and initIcon chooses which state is visible. The click
 * handlers read that state back from the active flags of AddObj and JiesuoObj. setViewOtherSquad
 * switches the slot to viewing another squad, where adding is ignored.
 */
using UnityEngine;

public class JibanIconItem: MonoBehaviour
{
	private MainCore _root;

	public GameObject JiesuoObj;

	public GameObject AddObj;

	public UISprite HeroIcon;

	public MVCEventTrigger AddBtn;

	public MVCEventTrigger IconBtn;

	public UISprite IconBg;

	public UILabel HeroName;

	public int heroIndex;

	private Hero heroinfo;

	private M_ViewOtherSquad viewOtherSquad;

	public void setViewOtherSquad(M_ViewOtherSquad _viewother)
	{
		viewOtherSquad = _viewother;
	}

	public void Build(MainCore root, int index)
	{
		_root = root;
		heroIndex = index;
		AddBtn.onClick.Add (new EventDelegate (this, "on_add_click", new EventData(this, null)));
		IconBtn.onClick.Add (new EventDelegate (this, "on_heroinfo_click", new EventData(this, null)));
	}

	private void on_add_click()
	{
		// With an other-squad model set, adding is ignored; otherwise it only acts while the add
		// marker is visible.
		if(null != viewOtherSquad) return;
		if(AddObj.activeSelf)
		{
			M_Squad squadMod = (M_Squad)_root.MVCManagerInc.get_model("C_Squad");
			squadMod.jibanAdd(heroIndex);
		}
	}

	private void on_heroinfo_click()
	{
		// Details open only for a filled slot with JiesuoObj hidden; mode 4 is used with the
		// other-squad model, mode 5 otherwise.
		if(!JiesuoObj.activeSelf && null != heroinfo)
		{
			C_HeroInfo HeroInfoControl = new C_HeroInfo();
			_root.MVCManagerInc.add_control("C_HeroInfo", HeroInfoControl);
			if(null != viewOtherSquad)
			{
				HeroInfoControl.Modeler.setViewOthers(viewOtherSquad);
				HeroInfoControl.Modeler.SetInfo(heroinfo, 4);
			}
			else
			{
				HeroInfoControl.Modeler.SetInfo(heroinfo, 5);
			}
		}
	}

	public void initIcon(bool flag, Hero _heroinfo)
	{
		if (null != _heroinfo) 
		{
			heroinfo = _heroinfo;
			HeroIcon.spriteName = heroinfo.getHeroIcon ();
			int star = _heroinfo.getColor();
			IconBg.spriteName = HeroUtil.getIconBgByStar(star);
			int colour = heroinfo.getColor();
			HeroName.text = HeroUtil.getTextColorBgStar(colour) + heroinfo.getName();
			AddObj.SetActive(false);
			JiesuoObj.SetActive(false);
		}
		else{
			heroinfo = null;
			HeroName.text = string.Empty;
			HeroIcon.spriteName="--";
			IconBg.spriteName = HeroUtil.getIconBgByStar(0);
			// flag true shows JiesuoObj and hides AddObj, so neither click handler acts on this
			// empty slot.
			if(flag )
			{
				AddObj.SetActive (false);
				JiesuoObj.SetActive(true);
			}else
			{
				AddObj.SetActive (true);
				JiesuoObj.SetActive(false);
			}
		}
	}
}
