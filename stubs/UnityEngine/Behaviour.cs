// Stand-in for UnityEngine.Behaviour: a component that can be enabled; its Awake/OnEnable/OnDisable/OnDestroy follow Unity's order.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started, on;

		public bool enabled
		{
			get { return isEnabled; }
			set { if (isEnabled == value) return; isEnabled = value; if (go != null) Refresh(); }
		}
		public bool isActiveAndEnabled { get { return on; } }

		internal void Refresh()
		{
			if (destroyed) return;
			if (!awoken && go.activeInHierarchy) { awoken = true; PlayerLoop.Send(this, "Awake", null, false); }
			bool want = !destroyed && isEnabled && go.activeInHierarchy;
			if (want && !on) { on = true; PlayerLoop.Send(this, "OnEnable", null, false); }
			else if (!want && on) { on = false; PlayerLoop.Send(this, "OnDisable", null, false); }
			if (!go.activeInHierarchy) PlayerLoop.Stop(this, null);
		}

		internal override void Kill()
		{
			if (destroyed) return;
			if (on) { on = false; PlayerLoop.Send(this, "OnDisable", null, false); }
			if (awoken) { awoken = false; PlayerLoop.Send(this, "OnDestroy", null, false); }
			PlayerLoop.Stop(this, null);
			PlayerLoop.invokes.RemoveAll(i => i.mb == this);
			PlayerLoop.behaviours.Remove(this);
			base.Kill();
		}
	}
}
