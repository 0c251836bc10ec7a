/*
 * Base for the startup states. change asks the parent MainCore to create the next state from its
 * type, and the virtual network, file and socket handlers do nothing unless a state overrides
 * them.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class StateBase : GFSMBase
{
	public MainCore _parent;
	public MainCore _root;
	
	public StateBase()
	{
	}
	
	public override void change(Type _SMType)
	{
		_parent.create_sm(_SMType);
	}
	
	public virtual void	http_response(EventData _ED)
	{
		
	}

	public virtual void	file_response(EventData _ED)
	{
		
	}
	
	public virtual void	socket_connected()
	{
	}
	
	public virtual void	socket_disconnect()
	{
	}
	
	public virtual void	socket_in(string _Head, string _Data)
	{
	}
}
