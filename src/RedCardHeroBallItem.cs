/*
 * Moves a hero ball to one of twelve slots around a ring, tweening it from its current position,
 * and sizes it for that slot.
 */
using UnityEngine;

public class RedCardHeroBallItem : MonoBehaviour {
	public UILabel HeroName;
	public UISprite HeroBallPic;
	public TweenPosition posAnima;

	public int index;

	private Vector3[] ballPos = new Vector3[]{
		new Vector3(-50, 220, 0),
		new Vector3(-125, 191, 0),
		new Vector3(-196, 151, 0),
		new Vector3(-235, 77, 0),
		new Vector3(-202, -13, 0),
		new Vector3(-99, -67, 0),
		new Vector3(44, -66, 0),
		new Vector3(157, -15, 0),
		new Vector3(215, 87, 0),
		new Vector3(172, 171, 0),
		new Vector3(90, 212, 0),
		new Vector3(18, 227, 0)
	};
	/// <summary>
	/// Holds one scale per slot in ballPos; slots 5 and 6 are the largest.
	/// </summary>
	private Vector3[] ballScale = new Vector3[]{
		new Vector3(0.3f, 0.3f, 1),
		new Vector3(0.4f, 0.4f, 1),
		new Vector3(0.5f, 0.5f, 1),
		new Vector3(0.6f, 0.6f, 1),
		new Vector3(0.7f, 0.7f, 1),
		new Vector3(0.8f, 0.8f, 1),
		new Vector3(0.8f, 0.8f, 1),
		new Vector3(0.7f, 0.7f, 1),
		new Vector3(0.6f, 0.6f, 1),
		new Vector3(0.5f, 0.5f, 1),
		new Vector3(0.4f, 0.4f, 1),
		new Vector3(0.3f, 0.3f, 1)
	};

	public void setInfo(Hero hero, int newIndex){
		HeroName.text = HeroUtil.getTextColorBgStar(hero.getColor()) + hero.getName();
		index = newIndex;
		// Wraps the slot into 0..11: 13 becomes 1 and -1 becomes 11.
		if(index > 11){
			index %= 12;
		}
		if(index < 0){
			index += 12;
		}
		// Slots 4 to 7, the lowest on the ring, draw at depth 6 above the other slots at depth 5.
		if(index == 4 || index == 5 || index == 6 || index == 7){
			HeroName.depth = 6;
			HeroBallPic.depth = 6;
		}else{
			HeroName.depth = 5;
			HeroBallPic.depth = 5;
		}

		posAnima.from = transform.localPosition;
		posAnima.to = ballPos[index];
		posAnima.ResetToBeginning ();
		posAnima.PlayForward();
		// Seven-star heroes get 0.1 added on x and y, so slot 5 gives 0.9.
		if(hero.getStars() == 7){
			Vector3 temp = ballScale[index];
			transform.localScale = new Vector3(temp.x + 0.1f, temp.y + 0.1f, 1);
		}else{
			transform.localScale = ballScale[index];
		}
	}
}
