/*
 * Holds scene references for a guild skill panel: currency and guild labels, tab, help and back
 * buttons, a scrolling item grid, a help panel and floating notice templates.
 */
using SimpleJSON;using UnityEngine;
public class V_GuildSkill:MonoBehaviour
{
		public UILabel FightValue;
		public UILabel CopperValue;
		public UILabel GoldValue;
		public MVCEventTrigger[] TabBtns;
		public MVCEventTrigger HelpBtn;
		public MVCEventTrigger BackBtn;
		public MVCEventTrigger[] HelpPanelCloseBtn;
		public UILabel GuildName;
		public UILabel GuildLevel;
		public UILabel GuildExp;
		public UILabel GuildDevote;
		public UIScrollView ScrollView;
		public UIGrid Grid;
		public Transform ItemTrsf;
		public GameObject HelpPanel;
		public Transform FlyTempNoticeTrsf;
		public Transform FlyParent;
	}
