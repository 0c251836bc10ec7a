/*
 * Labels for damage, silver and rounds passed in this fight view.
 */
using UnityEngine;

public class V_FightYaoQianShu : ViewBase
{
	public UILabel Hurt;
	public UILabel Sliver;
	public UILabel PassRound;
}
