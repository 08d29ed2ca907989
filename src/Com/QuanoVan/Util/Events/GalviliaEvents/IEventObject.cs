/*
 * What a GalviliaEvents listener receives: the name of the event and the object that raised it.
 * The global alias lets the scripts that do not import this namespace name the same type.
 */
global using IEventObject = Com.QuanoVan.Util.Events.GalviliaEvents.IEventObject;
using UnityEngine;

namespace Com.QuanoVan.Util.Events.GalviliaEvents
{
	public interface IEventObject
	{
		string Type { get; }
		GameObject Target { get; }
	}
}
