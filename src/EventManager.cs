using System.Collections.Generic;

/// <summary>
/// Hands posted events to registered listeners. An event posted to a target that never
/// registered is dropped.
/// </summary>
public class EventManager {

	private static EventManager instance = null;

	private List<EventListener> listeners = new List<EventListener>();

	public static EventManager getInstance()
	{
		if(instance == null)
		{
			instance = new EventManager();
		}
		return instance;
	}

	public void SetListenerDelegate(EventListener listener)
	{
		if(!listeners.Contains(listener))
		{
			listeners.Add(listener);
		}
	}

	public void PostEvent(EventListener target, object eventType, List<object> paramList = null)
	{
		if(target != null && listeners.Contains(target))
		{
			target.OnEventHandler(eventType, paramList);
		}
	}
}
