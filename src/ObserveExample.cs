/*
 * Example component: the string field names one callback, and the enum field names two, including
 * the private Callback2, each of which logs a line.
 */
using UnityEngine;

public class ObserveExample : MonoBehaviour {

	[Observe("Callback")]
	public string hoge;
	
	public enum Test
	{
		Hoge,
		Fuga
	}
	
	[Observe("Callback","Callback2")]
	public Test test;

	public void Callback ()
	{
		Debug.Log ("call");
	}

	void Callback2 ()
	{
		Debug.Log ("call2");
	}

}
