/*
 * Holds one event listener: a weak reference to the listening object, its callback and its
 * priority. The weak reference lets the listening object be garbage-collected, and IsAlive reports
 * whether it still exists. Init sets all three and can be run again on a reused instance. Destroy
 * clears the callback and priority and hands the instance to EventPool.SetListenerObject.
 */
using System;

namespace Com.QuanoVan.Util.Events.GalviliaEvents
{
	/// <summary>
	/// Listener object.
	/// Internal EventManager object that holds the listener info.
	/// </summary>
	public class ListenerObject
	{
		private WeakReference _listener; 
		
		/// <summary>
		/// Callback executed when the event is fired.  Action accepts an IEvent parameter
		/// </summary>
		/// <value>The callback.</value>
		public Action<IEventObject> Callback { get; set; }

		/// <summary>
		/// The priority for event ordering.
		/// Higher priorities fire first.
		/// </summary>
		/// <value>The priority.</value>
		public int Priority { get; set; }
		
		/// <summary>
		/// Weak reference to the object
		/// </summary>
		/// <value>The object reference, or null if not found.</value>
		public Object ObjectReference
		{
			get
			{
				return _listener.Target;
			}
		}
		
		/// <summary>
		/// Convenience method for determining if a listener is active.
		/// </summary>
		/// <value><c>true</c> if alive, otherwise <c>false</c>.</value>
		public bool IsAlive
		{
			get
			{
				// Equals(null) is a virtual call, so a listener whose type reports a destroyed
				// object as equal to null, as UnityEngine.Object does, counts as dead while still
				// referenced.
				Object target = _listener != null ? _listener.Target : null;
				return target != null && !target.Equals(null); 
			}
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ListenerObject"/> class.
		/// </summary>
		/// <param name="aListener">A listener.</param>
		/// <param name="aCallback">A callback.</param>
		/// <param name="aPriority">A priority.</param>
		public ListenerObject(Object aListener, Action<IEventObject> aCallback, int aPriority = 1)
		{
			Init(aListener, aCallback, aPriority);
		}
		
		/// <summary>
		/// A fresh WeakReference is made on each call, so a pooled instance can be rebound to a new
		/// listener.
		/// </summary>
		internal void Init(Object aListener, Action<IEventObject> aCallback, int aPriority = 1)
		{
			_listener = new WeakReference(aListener);
			Callback = aCallback;
			Priority = aPriority;
			
		}
		
		internal void Destroy()
		{
			// The callback is cleared before pooling because a delegate holds its target strongly
			// and would keep it alive.
			Callback = null;
			Priority = 0;
			EventPool.SetListenerObject(this);
		}
	}
}
