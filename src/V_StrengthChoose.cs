/*
 * Widget references for the strengthen material picker: grid, item templates, selection count and
 * exp labels.
 */
using UnityEngine;

public class V_StrengthChoose : MonoBehaviour {

	public MVCEventTrigger ReturnBtn;
	public MVCEventTrigger ConfirmBtn;
	public UIGrid Grid;
	public Transform HeroItem;
	public Transform GoodsItem;
	public UILabel SelectNum;
	public UILabel GetExp;
	public UILabel Title;
    public UILabel Des1;
}
