// Stand-in for UnityEngine.Coroutine: a running coroutine; the PlayerLoop resumes it when what it yielded is done.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal bool done;
		Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait;
		float until;
		int frame;

		internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = mb, name = name };
			c.stack.Push(routine);
			PlayerLoop.routines.Add(c);
			c.Step();
			return c;
		}

		// Whoever waits on this coroutine goes on at once, as in Unity.
		void Finish()
		{
			done = true;
			foreach (Coroutine c in PlayerLoop.routines.ToArray()) if (c.wait == this && !c.done) c.Step();
		}

		internal bool Due(bool endOfFrame)
		{
			if (done || endOfFrame != wait is WaitForEndOfFrame) return false;
			if (endOfFrame) return true;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			if (frame >= Time.frameCount) return false;
			if (wait is WaitForSeconds) return Time.time >= until;
			if (wait is WWW) return ((WWW)wait).isDone;
			return true;
		}

		// Runs the innermost enumerator until it yields something to wait for; a yielded IEnumerator runs nested to its end.
		internal void Step()
		{
			while (!done)
			{
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception x) { done = true; PlayerLoop.Report(x); return; }
				if (done) return;
				if (!more) { stack.Pop(); if (stack.Count == 0) Finish(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				if (y is Coroutine && ((Coroutine)y).done) continue;
				wait = y;
				frame = Time.frameCount;
				if (y is WaitForSeconds) until = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}
	}
}
