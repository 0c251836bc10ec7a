/*
 * Holds scene references for a guild shop panel: close and tab buttons, shop item templates, grid,
 * scroll view, reward popup and labels for currencies, level, experience and contribution.
 */
using SimpleJSON;using UnityEngine;
public class V_GuildShop:MonoBehaviour
{
		public MVCEventTrigger CloseBtn;
		public MVCEventTrigger[] TabBtns;
		public Transform[] ShopItems;
		public UIGrid Grid;
		public UIScrollView ScrollView;
		public Transform RewardPop;
		public UILabel CoolTime;
		public UILabel Power;
		public UILabel Coin;
		public UILabel Gold;
		public UILabel Level;
		public UILabel CureExp;
		public UILabel NextNeedExp;
		public UILabel CurContribute;
}
