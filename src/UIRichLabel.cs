/// <summary>
/// Label used in place of UILabel by the first-recharge screens; only text is set on it.
/// </summary>
public class UIRichLabel : UILabel
{
}
