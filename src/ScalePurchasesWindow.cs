/*
 * Holds a choiceManager reference and a rearranged flag; Start and OnEnable do nothing.
 */
using UnityEngine;

public class ScalePurchasesWindow : MonoBehaviour
{
	public GameObject choiceManager;
	private bool rearranged = false;

	// Use this for initialization
	void Start ()
	{
		
	}

	void OnEnable()
	{
	}
}
