using UnityEngine;

/// <summary>
/// Model of the camp battle screen. The first commit holds only its view and the 41-1 entry, which
/// reads nothing of the reply but its code, so only the return button and the reward and joiner
/// panels' open and close buttons are wired.
/// </summary>
public class M_CampBattle : ModelBase {
	public V_CampBattle Viewer;
	public C_CampBattle Controler;

	public void init()
	{
		Viewer.Return.onClick.Add(new EventDelegate(this, "on_Return_click", new EventData(this, null)));
		Viewer.RewardIntroBtn.onClick.Add(new EventDelegate(this, "on_RewardIntroBtn_click", new EventData(this, null)));
		Viewer.RewardIntroCloseBtn.onClick.Add(new EventDelegate(this, "on_RewardIntroCloseBtn_click", new EventData(this, null)));
		Viewer.SpriteJoinerBtn.onClick.Add(new EventDelegate(this, "on_JoinerBtn_click", new EventData(this, null)));
		Viewer.RocketJoinerBtn.onClick.Add(new EventDelegate(this, "on_JoinerBtn_click", new EventData(this, null)));
		Viewer.JoinerCloseBtn.onClick.Add(new EventDelegate(this, "on_JoinerCloseBtn_click", new EventData(this, null)));
	}

	/// <summary>
	/// Back to Home when the screen was opened from it (Home is kept hidden), else to the activities.
	/// </summary>
	public void on_Return_click(EventData e)
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig[_root.MVCManagerInc.get_model("C_MainScene") != null ? "Home" : "Activity"]);
	}

	public void on_RewardIntroBtn_click(EventData e)
	{
		Viewer.RewardIntroView.SetActive(true);
	}

	public void on_RewardIntroCloseBtn_click(EventData e)
	{
		Viewer.RewardIntroView.SetActive(false);
	}

	public void on_JoinerBtn_click(EventData e)
	{
		Viewer.JoinerBattleView.SetActive(true);
	}

	public void on_JoinerCloseBtn_click(EventData e)
	{
		Viewer.JoinerBattleView.SetActive(false);
	}

	public void Destroy()
	{
	}
}
