/*
 * Backs an invite popup: initView stores the root and wires the buttons, the check button sends a
 * "43-20" request, and the close button destroys the popup's GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 进入军团boss时，会弹出的军团组队战的邀请
/// </summary>
public class TeamCopyInvite : MonoBehaviour
{
    public MVCEventTrigger CheckBtn;
    public MVCEventTrigger CloseBtn;

    List<C_GuildCopyInvitationItem> itemList;
    MainCore _root;

    private void init()
    {
        CheckBtn.onClick.Add(new EventDelegate(this, "on_CheckBtn_click", new EventData(this, null)));
        CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));

        itemList = new List<C_GuildCopyInvitationItem>();
    }

    private void destroyView()
    {
    }

    /// <summary>
    /// Must run before any click, since the handlers and _root are set here.
    /// </summary>
    public void initView(MainCore root)
    {
        _root = root;
        init();
    }

    void send_to_Php_43_20() {
        JSONNode d = new JSONClass();
        d.Add("code",new JSONData("43-20"));
        d.Add("data",new JSONClass());
		_root.NetProxyInc.send_to_socket_php(d,true);
        
    }

    void on_CheckBtn_click()
    {
        send_to_Php_43_20();
    }

 
    void on_CloseBtn_click()
    {
        destroyView();

        Destroy(gameObject);
    }
}
