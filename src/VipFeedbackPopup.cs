/*
 * Two-step feedback popup whose enabled state shows the prompt. Either answer records in
 * VipRecognitionFeedback that feedback was prompted. "No" closes the window, and "yes" swaps to
 * the thank-you view.
 */
using UnityEngine;

public class VipFeedbackPopup : MonoBehaviour
{
	[SerializeField] private GameObject feedbackPrompt;
	[SerializeField] private GameObject thankYouPrompt;
	
	// Use this for initialization
	void OnEnable ()
	{	
		NGUITools.SetActive(feedbackPrompt, true);
		NGUITools.SetActive(thankYouPrompt, false);
	}
	
	private void noFeedback()
	{
		VipRecognitionFeedback.HasPromptedFeedback = true;
		//Close the window
		NGUITools.SetActive(gameObject, false);
	}
	
	private void yesFeedback()
	{
		VipRecognitionFeedback.HasPromptedFeedback = true;
		NGUITools.SetActive(thankYouPrompt, true);
		NGUITools.SetActive(feedbackPrompt, false);
	}
}
