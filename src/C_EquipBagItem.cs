/*
 * Builds one equipment bag entry around a view object the caller already created, parents the new
 * model under _parent, and links controller and view to the model before init.
 */
using UnityEngine;

public class C_EquipBagItem : ControlBase
{
		public V_EquipBagItem Viewer;
		public M_EquipBagItem Modeler;
	
		public void Build(GameObject _viewer, Transform _parent)
		{
				name = "C_EquipBagItem";

				GameObject model = BuildModel(typeof(M_EquipBagItem));
				model.transform.parent = _parent;
				Modeler = ModelerGameObj.GetComponent(typeof(M_EquipBagItem)) as M_EquipBagItem;
				Modeler.Controler = this;

				ViewerGameObj = _viewer;
				Viewer = ViewerGameObj.GetComponent(typeof(V_EquipBagItem)) as V_EquipBagItem;
				Modeler.Viewer = Viewer;

				Modeler.init();
		}
	
		public override void Destroy()
		{
				Modeler.Destroy();
				base.Destroy();
		}
	
		/// <summary>
		/// Toggles only the view's GameObject; the model object is left as it is.
		/// </summary>
		public void setViewActive(bool flag)
		{
				Viewer.gameObject.active = flag;
		}
}
