/*
 * Ranking row whose Awake finds its name and score labels by child name.
 */
using UnityEngine;

public class LimitHeroItem : MonoBehaviour {

	public UILabel name ;
	public UILabel score;
	void Awake(){
		name = this.transform.Find ("name").GetComponent<UILabel> ();
		score = this.transform.Find ("score").GetComponent<UILabel> ();
	}
	void Start () {
	
	}


	public void setInfo(int rankNum,string name, string score,string areaid)
	{
		

		areaid = areaid.Split(':')[1];
		// rankNum is zero-based: rankNum 0 with areaid "a:12" shows "1.(S12)" before the name, and
		// areaid needs a colon.
		this.name.text =(rankNum+1)+ ".(S"+areaid+")"+name;
		this.score.text = score;

	}
}
