/*
 * Builds the guild shop screen, linking model and view through the model before init;
 * GuildShopItem looks this model up under the C_GuildShop name.
 */
using UnityEngine;

public class C_GuildShop : ControlBase {
	public V_GuildShop Viewer;
	public M_GuildShop Modeler;

	public override void Build ()
	{
		name = "C_GuildShop";
		BuildModel(typeof(M_GuildShop));
		Modeler = ModelerGameObj.GetComponent<M_GuildShop>();
		Modeler.Controler = this;

		BuildView("V_GuildShop");
		Viewer = ViewerGameObj.GetComponent<V_GuildShop>();
		Modeler.Viewer = Viewer;
        Modeler.init();
	}

	public override void Destroy ()
	{
		Modeler.Destroy();
		base.Destroy ();
	}
}
