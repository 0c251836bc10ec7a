/*
 * Builds the task window model first, then the view, and wires each to the other and to this
 * controller before init runs. Destroy releases the model before the base teardown.
 */
using UnityEngine;

public class C_Task : ControlBase {

	public V_Task Viewer;
	public M_Task Modeler;
	
	public override void Build()
	{
		name = "Task";
		
		//M
		BuildModel(typeof(M_Task));
		Modeler = ModelerGameObj.GetComponent (typeof(M_Task)) as M_Task;
		Modeler.Controler = this;
		
		//V
		BuildView("V_Task");
		Viewer = ViewerGameObj.GetComponent (typeof(V_Task)) as V_Task;
		Modeler.Viewer = Viewer;

        Modeler.init();
	}

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
