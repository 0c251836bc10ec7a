/*
 * Drives a step-by-step tutorial overlay. Steps are queued as JSON nodes through setNodeList and
 * taken from the front by checkNextNode, either from a background click or from the
 * "checkNextNode" event registered in init. Each shown step goes through setInfo, which places the
 * four masks around a highlight hole with setHole, positions the speech bubble with setTalkPos,
 * and types the message one character at a time through a repeating Invoke of setText. An empty
 * queue, or confirming the skip prompt, closes the guide through SceneConfig.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
public class M_Guide : ModelBase {

	public V_Guide	Viewer;
	public C_Guide	Controler;

	/// <summary>
	/// FIFO queue of pending steps: appended at the end, consumed from index 0.
	/// </summary>
	private List<JSONNode> nodeList;
	/// <summary>
	/// Half of UIRoot's activeHeight, used to turn top- or bottom-relative hole positions into
	/// centre-relative ones.
	/// </summary>
	private int halfmanualHeight = 0;
	/// <summary>
	/// Typewriter state: the full message, the text shown so far, and the next character index.
	/// </summary>
	private char[] txtChars;
	private string dialogStr;
	private int txtIndex;

	public void init(){
		nodeList = new List<JSONNode> ();
		// Needs the NGUI root to exist when init runs; with an activeHeight of 640 this is 320.
		halfmanualHeight = _root.NGUIRoot.GetComponent<UIRoot>().activeHeight / 2;
		Viewer.BgBtn.onClick.Add (new EventDelegate(this, "on_BgBtn_Click", new EventData(this, null)));
		Viewer.SkipBtn.onClick.Add (new EventDelegate (this, "on_SkipBtn_Click", new EventData(this, null)));
		Viewer.ConfirmBtn.onClick.Add (new EventDelegate (this, "on_ConfirmBtn_Click", new EventData(this, null)));
		Viewer.CancelBtn.onClick.Add (new EventDelegate (this, "on_CancelBtn_Click", new EventData(this, null)));
		// Destroy removes this same registration, so init and Destroy must be paired.
		EventCenter.instance ().asyn_add (this, "checkNextNode");
	}

	public void Destroy()
	{
		nodeList = null;
		EventCenter.instance ().remove (this, "checkNextNode");
	}

	/// <summary>
	/// Advances without first clearing the current text; setInfo replaces or clears it when the
	/// next step is shown.
	/// </summary>
	public void on_BgBtn_Click(EventData e){
		checkNextNode ();
	}

	/// <summary>
	/// Only opens the skip confirmation; the guide closes on Confirm, and Cancel hides the prompt
	/// again.
	/// </summary>
	public void on_SkipBtn_Click(EventData e){
		Viewer.CenterBg.SetActive (true);
		Viewer.SkipObj.SetActive (true);
	}

	public void on_ConfirmBtn_Click (EventData e){
		SceneConfig.instance().closeGuide();
	}
	public void on_CancelBtn_Click (EventData e){
		Viewer.CenterBg.SetActive (false);
		Viewer.SkipObj.SetActive (false);
	}

	public void setNodeList(JSONNode node){
		nodeList.Add (node);
	}

	/// <summary>
	/// Reads one step's layout and text; integer fields that are absent come back as 0 through
	/// AsInt.
	/// </summary>
	public void setInfo(JSONNode info){
		string msg = info ["msg"];
		bool bgclick = info ["bgclick"].AsInt == 1;
		int showbg = info ["showbg"].AsInt;
		int center_x = info ["centerpointX"].AsInt;
		int center_y = info ["centerpointY"].AsInt;
		int width = info ["holewidth"].AsInt;
		int height = info ["holeheight"].AsInt;
		_root.StoryData = info ["mainid"].AsInt;
		bool skip = info ["skip"].AsInt == 1;
		// The skip button is hidden on every step, whatever the node says.
		Viewer.SkipBtn.gameObject.SetActive (false);
		if (!string.IsNullOrEmpty (msg)) {
			showTextAnima(msg);
		} else {
			checkTxtAnimaStop();
		}
		Viewer.BgBtn.gameObject.SetActive (bgclick);
		float alpha;
		// Mask alpha: no hole with clickable background gives 0; no hole without clickable
		// background gives 1/255; a hole always gives 1/255 and moves the Guide marker onto it.
		if (showbg == 0) {
			if(bgclick){
				alpha = 0;
			}else{
				alpha = 1 / 255f;
			}
			Viewer.Guide.localPosition = Vector3.zero;
			Viewer.Guide.gameObject.SetActive(false);
		} else {
			alpha = 1 / 255f;
			string dir = info ["holedir"];
			Viewer.Guide.gameObject.SetActive(true);
			setHole (dir, center_x, center_y, width, height);
		}
		if (msg == string.Empty) {
			Viewer.DialogBg.gameObject.SetActive (false);

		} else {
			Viewer.DialogBg.gameObject.SetActive (true);
			string npcdir = info ["npcdir"];
			setTalkPos (npcdir);
			// Bubble height is the label height plus 70, never below 150: a 50-tall label gives
			// 150, a 120-tall label gives 190.
			int dh = Viewer.Dialog.height + 70;
			dh = Mathf.Max (dh, 150);
			Viewer.DialogBg.height = dh;
		}

		Viewer.UpBg.alpha = alpha;
		Viewer.DownBg.alpha = alpha;
		Viewer.LeftBg.alpha = alpha;
		Viewer.RightBg.alpha = alpha;
	}

	/// <summary>
	/// The Up and Down masks sit on the hole's top and bottom edges and Left and Right on its side
	/// edges, with the side masks as tall as the hole.
	/// </summary>
	private void setHole(string dir,int center_x, int center_y, int width, int height){
		Viewer.LeftBg.height = height;
		Viewer.RightBg.height = height;
	
		switch (dir) {
		case "center":
			break;
		case "top":
			// "top" measures center_y down from the top edge: half-height 320 and 100 give 220.
			// "bottom" measures up from the bottom edge: 100 gives -220. "center" and unknown
			// values leave it as given.
			center_y = halfmanualHeight - center_y;
				break;
		case "bottom":
		center_y -= halfmanualHeight;
				break;
		}
		Viewer.Guide.localPosition = new Vector3 (center_x, center_y, 0);

		// Integer halves truncate: centre (0,0) with a 200 by 100 hole puts Up at y 50, Down at
		// -50, Left at x -100 and Right at 100; a height of 101 still gives 50.
		Viewer.UpBg.transform.localPosition = new Vector3 (0, center_y + height / 2, 0);
		Viewer.DownBg.transform.localPosition = new Vector3 (0, center_y - height / 2, 0);
		Viewer.LeftBg.transform.localPosition = new Vector3 (center_x - width / 2, center_y, 0);
		Viewer.RightBg.transform.localPosition = new Vector3 (center_x + width / 2, center_y, 0);
	}

	/// <summary>
	/// Maps the NPC direction to a bubble offset; an unrecognised direction leaves the bubble at
	/// the origin, unrotated.
	/// </summary>
	private void setTalkPos(string dir){
		int Zr = 0;
		float x = 0;
		float y = 0;
		int yr = 0;
		int zr = 0;
		switch (dir) {
		case "downRight":
			x = -60;
			y = -150;
			yr = 0;
			zr = 180;
			break;
		case "downLeft":
			x = 60;
			y = -150;
			yr = 0;
			zr = 0;
			break;
		case "topLeft":
			x = 60;
			y = 180;
			yr = 0;
			zr = 0;
			break;
		case "topRight":
			x = -60;
			y = 180;
			yr = 0;
			zr = 180;
			break;
		}
		Vector3 dp = new Vector3 (x, y, 0);
		// The 180 lands in the Y euler component, turning the bubble background about the vertical
		// axis so it faces the other way; the label only moves and is never rotated.
		Viewer.DialogBg.transform.localEulerAngles = new Vector3(yr,zr,0);
		Viewer.DialogBg.transform.localPosition = dp;
		Viewer.Dialog.transform.localPosition = dp;


	}

	/// <summary>
	/// The event form stops any running typewriter and clears the text before advancing.
	/// </summary>
	public void checkNextNode(EventData e){
		checkTxtAnimaStop ();

		checkNextNode();
	}



	public void checkNextNode(){
		if (nodeList.Count > 0) {
			JSONNode node = nodeList [0];
			// nextNodeShow counts calls still needed before the step shows: a value of 3 hides the
			// overlay on the first two calls (stored as 2, then 1) and shows the step on the
			// third, while 0, 1 or a missing value shows it on the first call.
			int nodeShow = node["nextNodeShow"].AsInt - 1;
			if (nodeShow <= 0) {
				Viewer.gameObject.SetActive (true);
				setInfo (node);
				nodeList.RemoveAt (0);
			} else {
				node["nextNodeShow"].AsInt = nodeShow;
				Viewer.gameObject.SetActive (false);
			}
			
		} else {
			// Nothing left to show, so the whole guide is closed.
			SceneConfig.instance ().closeGuide ();
		}
	}

	private void showTextAnima(string text){
		txtChars = text.ToCharArray ();
		txtIndex = 0;
		dialogStr = string.Empty;
		// First character after 0.1 s, then one every TxtAnimaRate seconds until setText cancels
		// itself.
		InvokeRepeating ("setText", 0.1f, Viewer.TxtAnimaRate);
	}

	private void setText(){
		dialogStr += txtChars [txtIndex];
		Viewer.Dialog.text = dialogStr;
		txtIndex++;
		// Stops after the last character: "Hi" shows "H", then "Hi", and cancels when txtIndex
		// reaches 2.
		if (txtIndex == txtChars.Length) {
			CancelInvoke ("setText");
		}
	}

	/// <summary>
	/// Cancels the typewriter and leaves the label blank.
	/// </summary>
	private void checkTxtAnimaStop(){
		CancelInvoke ("setText");
		Viewer.Dialog.text = string.Empty;
	}
}
