/*
 * Builds the guild main panel and overrides show and hide so that toggling the view also tells the
 * model. Teardown runs the model's Destroy before base.Destroy.
 */
using SimpleJSON;
using UnityEngine;

public class C_GuildMain : ControlBase
{
	public M_GuildMain Modeler;
	public V_GuildMain Viewer;
	
	public override void Build ()
	{
		name = "C_GuildMain";
		BuildModel ( typeof( M_GuildMain ) );
		Modeler = ModelerGameObj.GetComponent<M_GuildMain>();
		Modeler.Controler = this;
		
		BuildView( "V_GuildMain" ); //加载视图
		Viewer = ViewerGameObj.GetComponent<V_GuildMain>();
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	public override void show ()
	{
        // Guards calls made before Build or after the view object is gone, which then do nothing;
        // the view is activated before the model's Show runs.
        if (ViewerGameObj != null)
        {
            ViewerGameObj.SetActive(true);
            Modeler.Show();
        }
	}
	
	public override void hide ()
	{
        if (ViewerGameObj != null)
        {
            ViewerGameObj.SetActive(false);
            Modeler.Hide();
        }
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy ();

		base.Destroy ();
	}
}
