/*
 * Keeps destroyed ListenerObjects for reuse, so adding listeners does not allocate a new one each
 * time.
 */
using System;
using System.Collections.Generic;

namespace Com.QuanoVan.Util.Events.GalviliaEvents
{
	public static class EventPool
	{
		private static Stack<ListenerObject> pool = new Stack<ListenerObject>();

		public static ListenerObject GetListenerObject(Object aListener, Action<IEventObject> aCallback, int aPriority)
		{
			if (pool.Count == 0)
			{
				return new ListenerObject(aListener, aCallback, aPriority);
			}
			ListenerObject listener = pool.Pop();
			listener.Init(aListener, aCallback, aPriority);
			return listener;
		}

		public static void SetListenerObject(ListenerObject listener)
		{
			pool.Push(listener);
		}
	}
}
