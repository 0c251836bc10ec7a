/*
 * Builds only the view prefab V_BackGround; no model is created and no events are wired.
 */
using UnityEngine;

public class C_BackGround : ControlBase {

    public C_BackGround()
    {
    }
	
	public override void Build(){
        this.BuildView("V_BackGround");
	}
}
