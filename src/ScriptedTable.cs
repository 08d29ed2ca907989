using UnityEngine;

public class ScriptedTable : ScriptedUI
{
	public ScriptedGrid DGrid;

    protected override void OnUIAdded()
    {
        // Don't know why Child components are calling the base OnUIAdded(), but this is a wrapper that happens to do the job.
        DGrid.TableOnUIAdded();
    }
}
