/*
 * Guild list and creation references: back and more buttons, a scroll view with wrap content and
 * an item Transform, a search input with search and ranking buttons, a CreateObj object, a name
 * input, and create, gold, coin and close buttons.
 */
using UnityEngine;

public class V_GuildCreate : MonoBehaviour
{
    public MVCEventTrigger BackBtn;
    public MVCEventTrigger MoreBtn;

    public Transform GuildCreateItem;
    public UIScrollView ScrollView;
    public UIWrapContent Wrap;

    public UIInput SearchInput;
    public MVCEventTrigger SearchBtn;
    public MVCEventTrigger RankingBtn;

    public GameObject CreateObj;

    public MVCEventTrigger CreateBtn;

    public UIInput GuildInputName;

    public MVCEventTrigger GoldCreateBtn;
    public MVCEventTrigger CoinCreateBtn;
    public MVCEventTrigger CloseBtn;
    
  
}
