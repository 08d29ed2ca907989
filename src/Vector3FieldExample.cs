/*
 * Tags a Vector3 velocity field with the Vector3Field attribute as a usage example.
 */
using UnityEngine;

public class Vector3FieldExample : MonoBehaviour {

	[Vector3Field]
	public Vector3 velocity;

}
