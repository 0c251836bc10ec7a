/*
 * Two controllers share one setup pattern: each creates its model, links controller and model both
 * ways, attaches a view and calls the model's init. C_MysticalPeople builds its view by name and
 * frees the model in Destroy before the base teardown. C_MysticalPeopleItem takes an existing view
 * object instead.
 */
using UnityEngine;
using SimpleJSON;

public class C_MysticalPeople : ControlBase
{
    public V_MysticalPeople Viewer;
    public M_MysticalPeople Modeler;

    public override void Build()
    {
        name = "MysticalPeople";
        BuildModel(typeof(M_MysticalPeople));
        Modeler = ModelerGameObj.GetComponent(typeof(M_MysticalPeople)) as M_MysticalPeople;
        Modeler.Controler = this;
        BuildView("V_MysticalPeople");
        Viewer = ViewerGameObj.GetComponent(typeof(V_MysticalPeople)) as V_MysticalPeople;
        Modeler.Viewer = Viewer;
        Modeler.init();

    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }

}

public class C_MysticalPeopleItem : ControlBase
{
    public V_MysticalPeopleItem Viewer;
    public M_MysticalPeopleItem Modeler;

    /// <summary>
    /// The model is parented under _parent, and init runs only after Viewer has been assigned to
    /// the model.
    /// </summary>
    public void Build(GameObject _viewer, Transform _parent)
    {
        name = "MysticalPeopleItem";
        GameObject model = BuildModel(typeof(M_MysticalPeopleItem));
        model.transform.parent = _parent;
        Modeler = ModelerGameObj.GetComponent(typeof(M_MysticalPeopleItem)) as M_MysticalPeopleItem;
        Modeler.Controler = this;

        ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent(typeof(V_MysticalPeopleItem)) as V_MysticalPeopleItem;
        Modeler.Viewer = Viewer;
        Modeler.init();
    }
}
