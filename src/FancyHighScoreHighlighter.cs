using UnityEngine;
using System.Collections;

/// <summary>
/// Uses the power-up particle effect system and tweens to draw attention to an element of the UI,
/// in this case the player's score/money/whatever was just massively high and the player deserves to feel
/// good about that fact.
/// </summary>
public class FancyHighScoreHighlighter : MonoBehaviour
{
	void OnEnable()
	{
		if (null != PersonalBestManager.Instance
			&& PersonalBestManager.Instance.ReadyToHighlight())
		{
			StartCoroutine(PlayEffect());
		}
		else
		{
			NGUITools.SetActive(this.gameObject, false);
		}
	}

	private IEnumerator PlayEffect()
	{
		yield return new WaitForSeconds(0.5f);
		PersonalBestManager.Instance.RehighlightScore();
		yield return new WaitForSeconds(2.0f);
		NGUITools.SetActive(this.gameObject, false);
	}
}
