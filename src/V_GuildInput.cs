/*
 * Input dialog references: close, confirm and cancel buttons, input fields and a title.
 */
using UnityEngine;

public class V_GuildInput : MonoBehaviour
{
  public MVCEventTrigger CloseBtn;
  public MVCEventTrigger ConfirmBtn;
  public MVCEventTrigger CancelBtn;
  public UIInput[] Input;
  public UILabel Title;
}
