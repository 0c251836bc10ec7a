/*
 * Holds scene references for a guild message panel: close and message buttons, an input, two
 * labels and an item grid.
 */
using SimpleJSON;using UnityEngine;
public class V_GuildMessage:MonoBehaviour
{
		public MVCEventTrigger CloseBtn;
		public MVCEventTrigger MessageBtn;
		public UIInput Input;
		public UILabel LeftTimes;
		public UILabel Keepdays;
		public Transform ItemObj;
		public UIGrid Grid;
}
