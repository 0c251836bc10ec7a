/*
 * Holds one entry's three labels, the hero icon prefab and the parent for those icons.
 */
using UnityEngine;

public class V_AdviceGroupItem : MonoBehaviour
{
	public V_AdviceGroupItem()
	{
	}

	public UILabel ContentTips;

	public UILabel AdviceStars;

	public UILabel ReciveStars;

	public Transform HeroItem;

	public Transform HeroIconParent;
}
