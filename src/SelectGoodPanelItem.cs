/*
 * One selectable reward in the select-good panel: setInfo builds a C_CommonIcon on CommonIconTrsf
 * from a reward string and stores the item's position, and the getters expose the toggle state and
 * that position as a string.
 */
using UnityEngine;
public class SelectGoodPanelItem : MonoBehaviour 
{
	public Transform CommonIconTrsf;
	public UIToggle Toggle;
	public UISprite DiscountPic;
	
	private string m_id;
	private string m_itemIndex;
	
    public void setInfo(string rewarddata,int index)
	{
		m_itemIndex = index.ToString();
        C_CommonIcon controller = new C_CommonIcon();
        controller.Build(CommonIconTrsf.gameObject, this.transform);
        controller.Modeler.setRewardInfo(rewarddata);
        controller.Modeler.setIconBg2();
        
	}

	public bool getToggleState()
	{
		return Toggle.value;
	}

	public string getItemId()
	{
		return m_id;
	}
	
	public string getItemIndex()
	{
		return m_itemIndex;
	}
}
