/*
 * Builds only the view prefab V_SelfLogin, with no model or event wiring.
 */
using UnityEngine;

public class C_SelfLogin : ControlBase
{
    public C_SelfLogin()
    {
    }
    public override void Build()
    {
        this.BuildView("V_SelfLogin");
    }
}
