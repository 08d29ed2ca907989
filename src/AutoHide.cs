/*
 * Keeps a private hide flag; its Awake and OnEnable handlers are empty.
 */
using UnityEngine;

public class AutoHide : MonoBehaviour
{
    bool	hide = true ;
	
	void Awake () {	}
	
    void OnEnable()
    {
    }
}
