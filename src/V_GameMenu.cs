/*
 * Holds inspector references for the game menu: six buttons and five GameObjects whose names end
 * in Red.
 */
using UnityEngine;
public class V_GameMenu : MonoBehaviour {
	 public MVCEventTrigger HomeBtn;
	 public MVCEventTrigger BattleArrayBtn;
	 public MVCEventTrigger DuplicateBtn;
	 public MVCEventTrigger ActivityBtn;
	 public MVCEventTrigger ShopBtn;
	 public MVCEventTrigger BagBtn;

	 public GameObject SquadRed;
	 public GameObject CopyRed;
	 public GameObject ActivityRed;
	 public GameObject ShopRed;
	 public GameObject BagRed;
	
}
