/*
 * Fills one feedback entry's title and content and reports the vertical space it uses.
 */
using UnityEngine;

public class FeedQuestItem : MonoBehaviour {
	public UILabel Title;
	public UILabel Content;
	public UISprite ContentBg;

	public int setInfo(string title, string content){
		Title.text = title;
		Content.text = content;
		// The result is the content label height plus 10 for the background, plus 40 more; for
		// example, content 30 gives a background of 40 and returns 80.
		ContentBg.height = Content.height + 10;
		return ContentBg.height + 40;
	}
}
