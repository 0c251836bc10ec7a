using UnityEngine;

/// <summary>
/// Base of the battle-script command states. run reads the command's words from _parent; events
/// and wait callbacks are ignored unless a state overrides them.
/// </summary>
public class FightParseStateBase
{
	public FightParse _parent;

	public virtual void run()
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
