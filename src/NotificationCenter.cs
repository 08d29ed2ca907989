/*
 * The game's message bus. Observers register for a notification name; posting that name calls
 * the observer's method of the same name, at any access level, with the Notification when the
 * method takes one and with no argument otherwise. Destroyed observers are dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class NotificationCenter
{
	private static NotificationCenter defaultCenter;
	public static NotificationCenter DefaultCenter
	{
		get
		{
			if (defaultCenter == null)
			{
				defaultCenter = new NotificationCenter();
			}
			return defaultCenter;
		}
	}

	private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public void AddObserver(Component observer, string name)
	{
		if (!observers.ContainsKey(name))
		{
			observers[name] = new List<Component>();
		}
		if (!observers[name].Contains(observer))
		{
			observers[name].Add(observer);
		}
	}

	public void RemoveObserver(Component observer, string name)
	{
		if (observers.ContainsKey(name))
		{
			observers[name].Remove(observer);
		}
	}

	public void PostNotification(Component aSender, string aName)
	{
		PostNotification(aSender, aName, null);
	}

	public void PostNotification(Component aSender, string aName, Hashtable aData)
	{
		if (!observers.ContainsKey(aName))
		{
			return;
		}
		List<Component> list = observers[aName];
		list.RemoveAll(o => o == null);
		Notification notification = new Notification(aSender, aName, aData);
		foreach (Component observer in list.ToArray())
		{
			// An observer destroyed by an earlier observer of this post, or on an inactive object, is skipped.
			MethodInfo method = observer == null || !observer.gameObject.activeInHierarchy ? null : FindMethod(observer.GetType(), aName);
			if (method != null)
			{
				object[] args = method.GetParameters().Length == 1 ? new object[] { notification } : null;
				method.Invoke(observer, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}
	}

	private static MethodInfo FindMethod(Type type, string name)
	{
		for (; type != null; type = type.BaseType)
		{
			foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				ParameterInfo[] p = m.GetParameters();
				if (m.Name == name && (p.Length == 0 || (p.Length == 1 && p[0].ParameterType.IsAssignableFrom(typeof(Notification)))))
				{
					return m;
				}
			}
		}
		return null;
	}
}
