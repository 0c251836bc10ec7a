/*
 * Wraps a view object that the caller supplies instead of building one. The new model object is
 * reparented under the given transform, and the model and view are linked before init.
 */
using UnityEngine;

public class C_FriendsItem : ControlBase
{
    public V_FriendsItem Viewer;
    public M_FriendsItem Modeler;

    public void Build(GameObject _viewer, Transform _parent)
    {
        name = "FriendItem";

        GameObject tgo = BuildModel(typeof (M_FriendsItem));
        tgo.transform.parent = _parent;
        Modeler = ModelerGameObj.GetComponent(typeof (M_FriendsItem)) as M_FriendsItem;
        Modeler.Controler = this;

        // No BuildView here: the supplied object becomes ViewerGameObj so the component lookup
        // below finds the view on it.
        ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent(typeof (V_FriendsItem)) as V_FriendsItem;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
