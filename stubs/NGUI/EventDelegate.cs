// Stand-in for NGUI's EventDelegate: a callback in a widget's event list (such as UIButton.onClick).
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	private readonly Callback callback;

	private EventDelegate(Callback call)
	{
		callback = call;
	}

	public static void Add(List<EventDelegate> list, Callback callback)
	{
		list.Add(new EventDelegate(callback));
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
		{
			d.callback();
		}
	}
}
