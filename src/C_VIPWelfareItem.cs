/*
 * Builds one welfare item's model under the given parent but adopts an existing view object
 * instead of building one, then links model and view; Build does not call init.
 */
using UnityEngine;
using SimpleJSON;

public class C_VIPWelfareItem : ControlBase
{
    public V_VIPWelfareItem Viewer;
    public M_VIPWelfareItem Modeler;
    public C_VIPWelfareItem()
    {

    }
    
    public void Build(GameObject _viewer,Transform _parent)
    {
        name = "VIPWelfareItem";
        GameObject _model_obj=BuildModel(typeof(M_VIPWelfareItem));  
        _model_obj.transform.parent=_parent;
        Modeler = ModelerGameObj.GetComponent(typeof(M_VIPWelfareItem)) as M_VIPWelfareItem;
        Modeler.Controler = this;
        
        ViewerGameObj=_viewer;
        Viewer = ViewerGameObj.GetComponent(typeof(V_VIPWelfareItem)) as V_VIPWelfareItem;
        Modeler.Viewer = Viewer;
    }
}
