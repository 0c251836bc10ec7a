/*
 * A lineup hero card that can be dragged between slots. Before a drag starts, the card remembers
 * its slot and moves under a shared panel. On release it either drops into an empty target
 * carrying a UIDragObject, swaps slots with another card, or returns to its old slot.
 * SetParentPanel must be called before initData, since initData uses _root.
 */
using UnityEngine;

class LineupDrop : UIDragDropItem {
	Transform parentPanel;
	Transform lastParent;
	MainCore _root;
	
	public UILabel Name;
	public UILabel StrengthLv;
	public UITexture RoleIcon;
	public UITexture RoleIconBg;
	public void SetParentPanel(Transform _mP,MainCore root) {
		parentPanel = _mP;
		_root = root;
	}

	public void initData(Hero hero)
	{
		if (hero == null)
		{
			// A missing hero shows tip 10265 and leaves the labels and texture unchanged.
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10265));
			return;
		}
		SceneConfig scene = SceneConfig.instance();
		Name.text = _root.getTextColorByStars(hero.getColor()) + hero.getName() + "[00ff00] +" + hero.getForwardlevel();
		StrengthLv.text = "Lv." + hero.getStrengthlevel();
		// Heroes with dress data get their picture through HeroIconUtil. All others use their own
		// second portrait. Both textures load under the "Lineup" group, which M_LineUp releases on
		// Destroy.
		if (hero.getDressdata() != null && hero.getDressdata().Count > 0)
		{
			RoleIcon.mainTexture = scene.LoadTexture("DialogHead/" + HeroIconUtil.getQuanjiangPicBySelf(hero,_root), "Lineup");
        }
		else
        {
			RoleIcon.mainTexture = scene.LoadTexture("DialogHead/" + hero.getQuanjiangpic2(), "Lineup");
        }
		RoleIcon.MakePixelPerfect();
	}
	
    protected override void OnDragDropRelease(GameObject surface) {
		// By default the card goes back to the slot it was dragged from, unless one of the cases
		// below picks another slot.
		mParent = lastParent;
		if (surface != null) {
			UIDragObject drag = surface.GetComponent<UIDragObject>();
			LineupDrop lineUp = surface.GetComponent<LineupDrop>();
			if (drag != null) {
				mParent = surface.transform;
				mTrans.parent = surface.transform;
			} else if (lineUp != null) {
				mTrans.parent = surface.transform.parent;
				lineUp.mTrans.parent = mParent;
				lineUp.mParent = mParent;
				surface.transform.localPosition = Vector3.zero;
				mParent = mTrans.parent;
			}
		}
		base.OnDragDropRelease(surface);
		transform.localPosition = Vector3.zero;
    }
	
	protected override void OnDragDropStart() {
		// The card is reparented to the shared panel while dragging, and its old slot is kept for
		// the release step.
		lastParent = transform.parent;
		transform.parent = parentPanel;
		base.OnDragDropStart();
	}
}
