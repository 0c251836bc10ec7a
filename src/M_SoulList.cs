/*
 * Builds the full-screen soul list used to pick a soul for a squad slot. init raises the game menu
 * and notice panels to depths 25 and 26, then fills the grid. Leaving by the return button, or by
 * a successful equip in M_SoulItem, closes the list, reopens Squad if its model is registered and
 * restores depths 10, 13 and 14. Each war soul from the bag becomes a C_SoulItem row in equip
 * mode, ordered by star count.
 */
using UnityEngine;
using System.Collections.Generic;

public class M_SoulList : ModelBase
{
    public V_SoulList Viewer;
    public C_SoulList Controler;
    public M_SoulList()
    {
    }

    public void init()
    {
        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_ReturnBtn_click", new EventData(this, null)));
        setTopAndBottomShow();
    }

    public void Destroy()
    {
    }

    public void on_ReturnBtn_click(EventData e)
    {
        _root.MVCManagerInc.del_control("C_SoulList");
        // Squad is reopened only if its model is still registered.
        if (_root.MVCManagerInc.get_model("C_Squad") != null)
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Squad"]);//返回Squad
        }

        // These restore the depths raised in setTopAndBottomShow, as an equip reply does
        // (M_SoulItem.Php_18_10).
        GameObject.Find("V_GameMenu").GetComponent<UIPanel>().depth = 10;
        GameObject.Find("V_SystemNotice").GetComponent<UIPanel>().depth = 13;
        GameObject.Find("V_SystemNotice/Panel").GetComponent<UIPanel>().depth = 14;
    }

    public void setTopAndBottomShow()
    {
        GameObject.Find("V_GameMenu").GetComponent<UIPanel>().depth = 25;
        GameObject.Find("V_SystemNotice").GetComponent<UIPanel>().depth = 25;
        GameObject.Find("V_SystemNotice/Panel").GetComponent<UIPanel>().depth = 26;
        
        soulListInit();
        
    }

    public void soulListInit()
    {
        List<Goods> listTemp = _root.BagDataInc.getWarSoul();
        int num = listTemp.Count;
        Goods tempSoulNumberN;
        //把小助理战魂清除
        for (int i = 0; i < num; i++)
        {
            tempSoulNumberN = listTemp[i];
            if (tempSoulNumberN.getIntro() == _root.getLanguageByCode(10164))
            {
                listTemp.Remove(tempSoulNumberN);
                // Stepping i and num back keeps the element that slid into slot i from being
                // skipped after the removal.
                i--;
                num--;
            }
            
        }

        //按星级排序
        for (int i = 0; i < num - 1; i++)
        {
			// Swaps any later entry with more stars into slot i, giving descending order: stars
			// 2,5,3 become 5,2,3 after i=0 and 5,3,2 after i=1. Entries with equal stars may end
			// up reordered.
			int tempSoulStar0 = listTemp[i].getStars();
            for(int j = i+1; j < num; j++){
				tempSoulStar0 = listTemp[i].getStars();
				int tempSoulStar1 = listTemp[j].getStars();
				if (tempSoulStar1 > tempSoulStar0)
				{
					tempSoulNumberN = listTemp[i];
					listTemp[i] = listTemp[j];
					listTemp[j] = tempSoulNumberN;
				}
			}
        }		
		
        Goods thisUserInfo;
        Transform trans = Viewer.SoulListGrid.transform; 
        
        for (int i = 0; i < listTemp.Count; i++)
        {
            thisUserInfo = listTemp[i];
            
            // Each clone is named item0, item1 and so on, parented to the grid, with its position
            // and scale reset.
            Transform obj = Object.Instantiate(Viewer.SoulItemT) as Transform;
            obj.name = "item" + i;        	
            obj.parent = trans;
            obj.localPosition = Vector3.zero;
            obj.localScale = Vector3.one;
            C_SoulItem conheroItem = new C_SoulItem ();
            conheroItem.Build (obj.gameObject,this.transform);
            // Puts each row in equip mode with its icon click off before its data is filled in.
            conheroItem.Modeler.setSoulListItem();
            conheroItem.Modeler.setInfo(thisUserInfo);
        }
        
        Viewer.SoulListGrid.Reposition ();	//相对紧密排列起来
    }
    
}
