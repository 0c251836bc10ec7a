using UnityEngine;

/// <summary>
/// Widgets for both layouts. Currency and tabs belong to the full screen, CloseBtn and Own fields
/// to the popup, and the item prefabs are cloned per row.
/// </summary>
public class V_RankingWindow : MonoBehaviour {
	public UILabel FightPower;

	public UILabel Copper;
	
	public UILabel Gold;

	public MVCEventTrigger CloseBtn;

	public UILabel Rankinglabel;

	public UILabel Ranking;

	//rank tips label
	public UILabel OwnLabel;

	public UILabel OwnTip;
	
	public GameObject StarObj;
	
	public MVCEventTrigger[] TabBtns;

	public UISprite LightBg;
	
	public UIScrollView ScrollView;

	public UIGrid Grid;

	//Guild rank item
	public Transform GuildRankItem;

	//copy rank Item
	public Transform CopyRankItem;

	//tower rank Item
	public Transform TowerRankItem;

	//contest rank Item
	public Transform ContestRankItem;

	//fight power rank
	public Transform FightRankingItem;

	//pet strength rank
	public Transform PetRankingItem;

	//arena
	public Transform ArenaRankingItem;

	//level
	public Transform LevelRankingItem;
	
}
