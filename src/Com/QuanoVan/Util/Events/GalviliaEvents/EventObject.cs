/*
 * The event passed to listeners: its name and the GameObject that dispatched it.
 */
using UnityEngine;

namespace Com.QuanoVan.Util.Events.GalviliaEvents
{
	public class EventObject : IEventObject
	{
		public string Type { get; private set; }
		public GameObject Target { get; private set; }

		public EventObject(string type, GameObject target)
		{
			Type = type;
			Target = target;
		}
	}
}
