/*
 * One row of the hero-change list. SetInfo fills the view and stores backId, which both buttons
 * wired in init use. UpBtn sends HeroUp to the squad control, closes the change screen through
 * M_ChangeHero and notifies the tutorial; the icon opens hero details in mode 3.
 */
using UnityEngine;

public class M_ChangeHeroItem: ModelBase
{
	public V_ChangeHeroItem Viewer;
	public C_ChangeHeroItem Controler;

	private string backId;
	private int heroIndex;


	public M_ChangeHeroItem(){}
	
	public void init()
	{
		Viewer.UpBtn.onClick.Add (new EventDelegate (this, "on_click", new EventData(this, "UpBtn")));
		Viewer.IconBtn.onClick.Add (new EventDelegate (this, "on_click", new EventData(this, "InfoBtn")));
	}

	public void Destroy()
	{
	
	}
	
	public void on_click(EventData e)
	{
		// The event name comes from the EventData given in init, which lets both buttons share
		// this handler.
		switch(e.Name)
		{
		case "UpBtn":
			_root.MVCManagerInc.send ("C_Squad", "HeroUp", backId);
			M_ChangeHero ChangeHeroModel = (M_ChangeHero)_root.MVCManagerInc.get_model("C_ChangeHero");
			ChangeHeroModel.on_return_click();
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
			break;
		case "InfoBtn":
			C_HeroInfo HeroInfoControl = new C_HeroInfo();
			_root.MVCManagerInc.add_control("C_HeroInfo", HeroInfoControl);
			HeroInfoControl.Modeler.SetInfo(_root.heroService.loadDataByBackId(backId), 3);
			break;
		}
	}

	public void SetInfo(Hero hero)
	{
		int colorStr = hero.getColor();
		Viewer.Nation.spriteName = HeroUtil.getNationSpriteName(hero.getNation(), hero.getStars ());
		Viewer.StrengthLv.text = "LV." + hero.getStrengthlevel();
		// Forward level shows as "+n" only above 0 and is blank otherwise.
		Viewer.ForwardLv.text = hero.getForwardlevel() > 0 ? "+" + hero.getForwardlevel() : string.Empty;
		Viewer.Quality.text = hero.getQuality() + string.Empty;
		Viewer.Name.text = HeroUtil.getTextColorBgStar(colorStr) + hero.getName();
		Viewer.HeroIconBg.spriteName = HeroUtil.getEquipIconBgSprite(colorStr);

		Viewer.HeroIcon.spriteName = hero.getHeadpic();
		Viewer.IconButton.normalSprite = hero.getHeadpic();
		this.backId = hero.getBackId();
	}
	
}
