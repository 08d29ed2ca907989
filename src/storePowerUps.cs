/*
 * Store preview of the power-ups in a package: Reset shows one icon per package step and hides
 * the others.
 */
using UnityEngine;

public class storePowerUps : MonoBehaviour
{
	public GameObject[] powerUps;

	public void Reset(int input)
	{
		for (int i = 0; i < powerUps.Length; i++)
			NGUITools.SetActive(powerUps[i], i < input);
	}
}
