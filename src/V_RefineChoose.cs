/*
 * UI references read by M_RefineChoose; TabBtns, TabSprites and TabLabels are indexed together by
 * tab number, and HeroItem and GoodItem are the templates cloned into Grid.
 */
using UnityEngine;

public class V_RefineChoose : MonoBehaviour 
{
	public MVCEventTrigger BackBtn;
	public MVCEventTrigger ConfirmBtn;
	
	public MVCEventTrigger[] TabBtns;
	public UISprite[] TabSprites;
	public UILabel[] TabLabels;
	
	public UILabel SelectTips;
	public UILabel SelectNums;
	
	public UIScrollView ScrollView;
	public UIGrid Grid;
	
	public Transform HeroItem;
	public Transform GoodItem;
}
