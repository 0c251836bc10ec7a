/*
 * Reuses the generic guild input model with its own view prefab to ask for a password; Modeler and
 * Viewer are set only by Build, so Build must have run before either is used.
 */
using UnityEngine;

public class C_GuildPasswordValid : C_GuildInput {
    public M_GuildInput Modeler;
    public V_GuildInput Viewer;

    public override void Build()
    {
        name = "C_GuildPasswordValid";
        BuildModel(typeof(M_GuildInput));
        Modeler = ModelerGameObj.GetComponent(typeof(M_GuildInput)) as M_GuildInput;
        Modeler.Controler = this;

        BuildView("V_GuildPasswordValid");
        Viewer = ViewerGameObj.GetComponent(typeof(V_GuildInput)) as V_GuildInput;
        Modeler.Viewer = Viewer;
        Modeler.init();
    }

    public override void Destroy()
    {
        // Cleans up the model, then destroys both objects directly without calling base.Destroy.
        Modeler.Destroy();
        UnityEngine.Object.Destroy(ViewerGameObj);
        UnityEngine.Object.Destroy(ModelerGameObj);
    }
}
