using UnityEngine;
using System;

/// <summary>
/// Base of the state machine's states. The parent calls create then run on a new state, and passes
/// on events and wait callbacks; the defaults do nothing.
/// </summary>
public class GFSMBase : MonoBehaviour
{
	public virtual void create()
	{
	}

	public virtual void run()
	{
	}

	public virtual void change(Type _SMType)
	{
	}

	public virtual void event_in(EventData _ED)
	{
	}

	public virtual void on_wait_frame_end_callback()
	{
	}

	public virtual void on_wait_second_callback()
	{
	}
}
