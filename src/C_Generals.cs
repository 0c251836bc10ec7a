/*
 * Builds the generals screen by creating its model and the "V_Generals" view and linking them
 * before the model's init runs. It also relays show, destroy and hero-info close requests.
 */
using UnityEngine;

public class C_Generals : ControlBase 
{
    public V_Generals Viewer;//界面引用
    public M_Generals Modeler;//数据引用

    public override void Build()
    {
		name = "Generals";

        BuildModel(typeof(M_Generals));
        Modeler = ModelerGameObj.GetComponent(typeof(M_Generals)) as M_Generals;
        Modeler.Controler = this;

        BuildView("V_Generals");
        Viewer = ViewerGameObj.GetComponent(typeof(V_Generals)) as V_Generals;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }
	
	public void HeroInfoClose()
	{
		// Removes the control registered as "C_HeroInfo" through the shared MVC manager.
		_root.MVCManagerInc.del_control("C_HeroInfo");
	}
	
    public override void show()
    {
        if (ViewerGameObj != null)
        {
            ViewerGameObj.SetActive(true);
            Modeler.Show();
        }
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
