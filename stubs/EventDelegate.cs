// Stand-in for NGUI's EventDelegate (NGUI plug-in): a callback held in a UIButton's onClick list.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	/// <summary>Adds callback to list unless the same callback is already in it, as NGUI does.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null || callback == null)
		{
			return null;
		}
		foreach (EventDelegate del in list)
		{
			if (del != null && del.mCallback == callback)
			{
				return del;
			}
		}
		EventDelegate ed = new EventDelegate(callback);
		list.Add(ed);
		return ed;
	}

	/// <summary>Runs every delegate of list, in the order they were added.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
		{
			return;
		}
		// A copy, so a callback that changes the list does not break the loop.
		foreach (EventDelegate del in new List<EventDelegate>(list))
		{
			if (del != null)
			{
				del.Execute();
			}
		}
	}

	public bool Execute()
	{
		if (mCallback == null)
		{
			return false;
		}
		mCallback();
		return true;
	}
}
