/*
 * Sets up the gift preview: builds the M_GiftPreview model and the V_GiftPreview view, links them
 * both ways, and only then calls init, which hooks the view's close and buy buttons.
 */
using UnityEngine;

public class C_GiftPreview :ControlBase
{
	public V_GiftPreview Viewer;
	public M_GiftPreview Modeler;
	public C_GiftPreview()
	{
	}
	public override void Build()
	{
		this.name = "GiftPreview";
		this.BuildModel(typeof(M_GiftPreview));
		this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_GiftPreview))) as M_GiftPreview;
		this.Modeler.Controler = this;
		this.BuildView("V_GiftPreview");
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_GiftPreview))) as V_GiftPreview;
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();
	}
}
