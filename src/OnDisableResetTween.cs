/*
 * When disabled, walks its transform and every descendant depth-first, resetting each UITweener
 * and re-enabling it, so the tweens start over when the object is shown again.
 */
using UnityEngine;

public class OnDisableResetTween : MonoBehaviour
{
	void OnDisable()
	{
		ResetEffectRecursively(transform);
	}

	public void ResetEffectRecursively(Transform t)
	{
		UITweener[] tweens = t.GetComponents<UITweener>();

		if (tweens.Length > 0)
		{
			for (int i = 0; i < tweens.Length; ++i)
			{
				tweens[i].Reset();
				tweens[i].enabled = true;
			}
		}

		foreach(Transform t2 in t)
			ResetEffectRecursively(t2);
	}
}
