/*
 * Inspector references for one equipment bag row: icon, labels, action buttons and a suit effect
 * object; fields only.
 */
using System;
using UnityEngine;

public class V_EquipBagItem : MonoBehaviour
{
	public MVCEventTrigger IconBtn;
	public UILabel Name;
	public UILabel Type;
	public UILabel Des;
	public UISprite Icon;
    public UISprite IconBg;
	public UIButton IconB;
	public MVCEventTrigger[] Btns;
	public GameObject SuitEffect;
	public UILabel GoToBtnText;
    public UILabel RefineLv;
	public UILabel Star;
	public UILabel Level;
	public UILabel Bouns;
	public UILabel Quality;
	public UILabel ForwardLv;
	public GameObject NotClooected;
	public UILabel Num;
	public UIAtlas ItemIconAtlas;

}
