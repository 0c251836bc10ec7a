/*
 * Builds the change-password panel from the guild-input model and view scripts on its own prefab,
 * links model, controller and view, then initialises the model once both links exist.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class C_ChangegGuildPassword: C_GuildInput
{
	/// <summary>
	/// These hide the same-named fields of C_GuildInput, so code holding this object as a
	/// C_GuildInput reads the base fields, which this Build leaves unset.
	/// </summary>
	public M_GuildInput Modeler;
	public V_GuildInput Viewer;

	public override void Build()
	{
		name = "C_ChangegGuildPassword";
		
		BuildModel ( typeof( M_GuildInput ) );
		Modeler = ModelerGameObj.GetComponent ( typeof( M_GuildInput ) ) as M_GuildInput;
		Modeler.Controler = this;
		
		BuildView( "V_ChangeguildPassword" ); //加载视图
		Viewer = ViewerGameObj.GetComponent ( typeof( V_GuildInput ) ) as V_GuildInput;
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	public override void Destroy()
	{
		// Runs the model's teardown first, then destroys both game objects itself instead of going
		// through base.Destroy.
		Modeler.Destroy ();
		UnityEngine.Object.Destroy(ViewerGameObj);
		UnityEngine.Object.Destroy(ModelerGameObj);
	}
}
