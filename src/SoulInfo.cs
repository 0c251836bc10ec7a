/*
 * Drives one soul slot in the squad view. Awake binds the two buttons and calls setShow, so root
 * and Index must be set before the component wakes. initData then fills the slot from a goods item
 * and hero id, and decides whether it shows an equipped soul, a plus icon, a lock, or nothing.
 * Index selects the required player level from getRequireLevel. Both click handlers record the
 * hero and slot on the M_Squad object found by name before opening another control.
 */
using UnityEngine;

public class SoulInfo : MonoBehaviour {
	public UILabel SoulName;
	public UISprite Icon;
	public UISprite IconBg;
	public UILabel SoulLevel;
	public MVCEventTrigger IconBtn;
	public MVCEventTrigger AddBtn;
	public Goods goodInfo;
	public MainCore root;
	public int Index;
	public Transform LockT;
	public Transform SoulT;
	public Transform PlusIcon;

	private Goods goodsInfo;
	private int heroId = 0;
	
	void Awake()
	{

        IconBtn.onClick.Add(new EventDelegate(this, "on_IconBtn_click", new EventData(this, null)));
        AddBtn.onClick.Add(new EventDelegate(this, "on_AddBtn_click", new EventData(this, null)));

		setShow();
	}
	
	public void on_IconBtn_click(EventData e)
	{
		// Depends on a GameObject named exactly "C_Squad" carrying M_Squad. The popup calls that
		// follow run in order: open the popup, pass the goods, then setInfoA.
		GameObject.Find("C_Squad").GetComponent<M_Squad>().setOldSoulId(heroId, Index);

		C_SoulInfo tempCtl = new C_SoulInfo();
		root.MVCManagerInc.add_control("C_SoulInfo", tempCtl);
		tempCtl.Modeler.EquipSoulPopup();
		tempCtl.Modeler.getGoodsInfo(goodsInfo);
		tempCtl.Modeler.setInfoA();
	}
	
	public void on_AddBtn_click(EventData e)
	{
		GameObject.Find("C_Squad").GetComponent<M_Squad>().setOldSoulId(heroId, Index);

		C_SoulList tempCtl = new C_SoulList();
		root.MVCManagerInc.add_control("C_SoulList", tempCtl);
		root.MVCManagerInc.hide_control("C_Squad");
	}
	
	public void initData(Goods good, string _heroId)
	{
		goodsInfo = good;

		// int.Parse throws on a non-numeric id before the "0" check below can run.
		heroId = int.Parse(_heroId);
		// The string "0" means no hero in this position, so the slot is emptied and made
		// unclickable.
		if(_heroId == "0")
		{
			this.SoulT.active = false;
			this.PlusIcon.active = false;
			setColor(1);
			this.IconBg.transform.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			if(goodsInfo != null)
			{
				this.IconBg.transform.GetComponent<BoxCollider>().enabled = false;
				SoulName.text = root.getTextColorByStars(good.getColor()) + good.getName();
				SoulLevel.text = good.getStrengthlevel().ToString();
				Icon.spriteName = good.getSmallIcon();
				setColor(good.getColor());
				this.PlusIcon.active = false;
				this.SoulT.active = true;
			}
			else
			{
				setColor(1);
				this.SoulT.active = false;
				this.PlusIcon.active = true;
				this.IconBg.transform.GetComponent<BoxCollider>().enabled = true;
				
				// Example: Index 3 requires level 50, so a level 45 player sees the lock and the
				// IconBg collider is turned off.
				int levelTemp = getRequireLevel();
				if(root.UserInfo["level"].AsInt < levelTemp)
				{
					this.PlusIcon.active = false;
					this.LockT.active = true;
					this.IconBg.transform.GetComponent<BoxCollider>().enabled = false;
				}
			}
		}
	}
	
	public void setShow()
	{
		int playerLevel = root.UserInfo["level"].AsInt;
		int requireLevel = getRequireLevel();
		// requireLevel is 0 only when Index is outside 0 to 7, and in that case the collider is
		// always disabled below.
		if(requireLevel != 0)
		{
			if(playerLevel >= requireLevel)
			{
				this.LockT.active = false;
			}
			else
			{
				this.IconBg.transform.GetComponent<BoxCollider>().enabled = false;
				this.PlusIcon.active = false;
			}
		}
		if(requireLevel == 0)
		{
			this.IconBg.transform.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	public int getRequireLevel()
	{
		int _requireLevel = 0;
		
		// Maps slot 0 to 7 onto levels 1, 40, 45, 50, 60, 70, 75 and 80. Any other Index returns
		// 0.
		switch(Index)
		{
		case 0:
			_requireLevel = 1;
			break;
		case 1:
			_requireLevel = 40;
			break;
		case 2:
			_requireLevel = 45;
			break;
		case 3:
			_requireLevel = 50;
			break;
		case 4:
			_requireLevel = 60;
			break;
		case 5:
			_requireLevel = 70;
			break;
		case 6:
			_requireLevel = 75;
			break;
		case 7:
			_requireLevel = 80;
			break;
		}
		return _requireLevel;
	}
	
	public void setColor(int _color)
	{
		this.IconBg.spriteName = HeroUtil.getSquadIconBgSpriteName(_color);
	}
}
