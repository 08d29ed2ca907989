using UnityEngine;

public class StoreInstance : MonoBehaviour
{
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start ()
	{
	
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update ()
	{
	
	}
}
