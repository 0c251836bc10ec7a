/*
 * Manager panel references: a close button and an array of menu buttons.
 */
using UnityEngine;

/// <summary>
/// 在工会首页点击管理按钮时出现的管理界面
/// </summary>
public class V_GuildManager : MonoBehaviour
{
    public MVCEventTrigger CloseBtn;
    public MVCEventTrigger[] BtnMenu;
    
   
}
