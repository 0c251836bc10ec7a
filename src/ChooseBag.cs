/// <summary>
/// One choice of a pick-one reward: its reward string and its two buttons. Selected shows the
/// "enabled" button (un-choose) and hides the other.
/// </summary>
public class ChooseBag
{
	private string Reward;
	private MVCEventTrigger EnActivedBtn;
	private MVCEventTrigger UnActivedBtn;
	private bool IsSelected;

	public ChooseBag(string _Reward)
	{
		Reward = _Reward;
	}

	public string getReward()
	{
		return Reward;
	}

	public bool isSelected()
	{
		return IsSelected;
	}

	public void setEnActivedBtn(MVCEventTrigger _Btn)
	{
		EnActivedBtn = _Btn;
	}

	public void setUnActivedBtn(MVCEventTrigger _Btn)
	{
		UnActivedBtn = _Btn;
	}

	public void setIsSelected(bool _Selected)
	{
		IsSelected = _Selected;
		if (EnActivedBtn != null) {
			EnActivedBtn.gameObject.SetActive(_Selected);
		}
		if (UnActivedBtn != null) {
			UnActivedBtn.gameObject.SetActive(!_Selected);
		}
	}
}
