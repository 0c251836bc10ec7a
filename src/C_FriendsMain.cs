/*
 * Builds the friends model and view, links them, and runs init once Viewer is assigned.
 * Tab_Alert_panel and More_Friend are passed through to the model, so callers only need this
 * controller. Destroy tears down the model before base teardown.
 */
using UnityEngine;
using SimpleJSON;

public class C_FriendsMain : ControlBase
{
    public V_FriendsMain Viewer;
    public M_FriendsMain Modeler;
    
    
    public override void Build()
    {
        name = "Friends";

        BuildModel(typeof (M_FriendsMain));
        Modeler = ModelerGameObj.GetComponent(typeof (M_FriendsMain)) as M_FriendsMain;
        Modeler.Controler = this;

        BuildView("V_FriendsMain");
        Viewer = ViewerGameObj.GetComponent(typeof (V_FriendsMain)) as V_FriendsMain;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }
    
    public void Tab_Alert_panel(JSONNode Info)
    {
        Modeler.Tab_Alert_panel(Info);
    }
    
    public void More_Friend(JSONNode MoreInfo)
    {   
    	Modeler.More_Friend();
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
