/*
 * Wires the equipment bag screen: Build creates the model, then the view, links both to the model
 * and calls init last, once Viewer is set; show reactivates the view and calls Modeler.Show.
 */
using UnityEngine;

public class C_EquipBag : ControlBase
{
	private V_EquipBag Viewer;
	private M_EquipBag Modeler;

	public override void Build()
	{
			name = "C_EquipBag";

			BuildModel(typeof(M_EquipBag));
			Modeler = ModelerGameObj.GetComponent(typeof(M_EquipBag)) as M_EquipBag;
			Modeler.Controler = this;
			
			BuildView("V_EquipBag");
			
			Viewer = ViewerGameObj.GetComponent(typeof(V_EquipBag)) as V_EquipBag;
			Modeler.Viewer = Viewer;

			Modeler.init();
	}

	public override void Destroy()
	{
			Modeler.Destroy();
			base.Destroy();
	}

	public override void show()
	{
			if (ViewerGameObj != null)
			{
					ViewerGameObj.SetActive(true);
					
					Modeler.Show();
			}
	}
}
