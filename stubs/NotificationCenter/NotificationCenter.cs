// Stand-in for the NotificationCenter script: observers register a component under a notification
// name; posting that name calls the method of the same name on each observer's object (by
// SendMessage), passing a Notification with the sender, the name and the data.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Notification
{
	public Component sender;
	public string name;
	public Hashtable data;

	public Notification(Component aSender, string aName, Hashtable aData)
	{
		sender = aSender;
		name = aName;
		data = aData;
	}
}

public class NotificationCenter
{
	static NotificationCenter defaultCenter;
	readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter => defaultCenter ?? (defaultCenter = new NotificationCenter());

	/// <summary>Registers the observer for the name, once.</summary>
	public void AddObserver(Component observer, string name)
	{
		if (!observers.TryGetValue(name, out List<Component> list)) observers[name] = list = new List<Component>();
		if (!list.Contains(observer)) list.Add(observer);
	}

	public void RemoveObserver(Component observer, string name)
	{
		if (observers.TryGetValue(name, out List<Component> list)) list.Remove(observer);
	}

	public void PostNotification(Component aSender, string aName) => PostNotification(aSender, aName, null);
	public void PostNotification(Component aSender, string aName, Hashtable aData)
	{
		if (!observers.TryGetValue(aName, out List<Component> list)) return;
		list.RemoveAll(o => o == null);
		var notification = new Notification(aSender, aName, aData);
		foreach (Component o in list.ToArray())
			if (o != null) o.SendMessage(aName, notification, SendMessageOptions.DontRequireReceiver);
	}
}
