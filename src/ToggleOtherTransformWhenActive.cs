/*
 * Moves another transform between two saved poses as this object is enabled or disabled;
 * ExecuteInEditMode makes the swap run in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ToggleOtherTransformWhenActive : MonoBehaviour
{	
	public Transform  transformToEffect;
	
	[System.Serializable]
	public class SavedTransformData
    {
		public bool  saveNow ;
		public Vector3  position ;
		public Vector3  rotation ;
		public Vector3  scale = new Vector3(1,1,1);
	}
	
	public SavedTransformData disabled ;
	public SavedTransformData enabled ;
	
	public enum SavedTransformMode{
		disabled,
		enabled
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnDisable()
	{
		if(transformToEffect)
		{
			transformToEffect.localPosition = disabled.position ;
			transformToEffect.localRotation = Quaternion.Euler(disabled.rotation) ;
			transformToEffect.localScale = disabled.scale ;
		}
	}
	
	void OnEnable()
	{
		if(transformToEffect)
		{
			transformToEffect.localPosition = enabled.position ;
			transformToEffect.localRotation = Quaternion.Euler(enabled.rotation) ;
			transformToEffect.localScale = enabled.scale ;
		}
	}
	
	/// <summary>
	/// Copies the current local pose of transformToEffect into the given set and clears its saveNow
	/// flag; transformToEffect must be assigned.
	/// </summary>
	void saveNow( SavedTransformData mode)
	{
		mode.saveNow = false ;
		mode.position = transformToEffect.localPosition ;
		mode.rotation = transformToEffect.localRotation.eulerAngles ;
		mode.scale = transformToEffect.localScale ;
	}
}
