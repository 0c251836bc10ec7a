/*
 * Shows one rank band's rewards. SetInfo writes the rank label and clones one icon per
 * comma-separated reward into the grid, then a short coroutine lays the grid out.
 */
using UnityEngine;
using System.Collections;
public class LimitHeroRewardItem : MonoBehaviour 
{
	
	public UILabel RankTxt;
	
	public Transform CommmonIconTrsf;
	
	public UIScrollView ScrollView;
	
	public UIGrid Grid;
	
	public void SetInfo(SimpleJSON.JSONNode jsonNode, string formatStr)
	{
		string rewards =(string) jsonNode ["rewards"];
		string rank =(string) jsonNode ["rankblock"];
		// formatStr holds a $X$ placeholder, so "Rank $X$" with rankblock "3" becomes "Rank 3".
		RankTxt.text = formatStr.Replace("$X$",rank);

		string[] rewardsArr = rewards.Split(',');
		int arrLen = rewardsArr.Length;
		
		C_CommonIcon tmpCcon;
		
		Transform tmpTrsf;
		
		Transform parentTrsf = Grid.transform;
		
		Vector3 scaleTo = new Vector3(0.8f,0.8f,0);
		
		for(int i=0;i<arrLen;i++)
		{
			tmpTrsf = Instantiate(CommmonIconTrsf) as Transform;
			tmpTrsf.parent = parentTrsf;
			tmpTrsf.localPosition = Vector3.zero;
			tmpTrsf.localScale = scaleTo;
			tmpCcon = new C_CommonIcon();
			tmpCcon.Build(tmpTrsf.gameObject,this.transform);
			tmpCcon.Modeler.setRewardInfoWithoutBgAndName(rewardsArr[i]);
		}
		StartCoroutine(ResetPosition());
	}
	
	private IEnumerator ResetPosition()
	{
		// Waits 0.05 seconds after the icons are added, then repositions the grid before resetting
		// the scroll view to the laid-out content.
		yield return new WaitForSeconds(0.05f);
		Grid.Reposition ();
		ScrollView.ResetPosition ();
	}
	
}
