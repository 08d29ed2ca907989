using UnityEngine;
using System.Collections;


/// <summary>
/// This script manages the player level progress bar and the text inside it
/// </summary>
public class LevelGroupUpdater : MonoBehaviour 
{
    /// <summary>
    /// The text displaying the player's level (i.e.: Player xp level 1)
    /// </summary>
	public UILabel playerLevel;
    /// <summary>
    /// The text displaying the player's percentage progress for next level (i.e.: 80%)
    /// </summary>
	public UILabel playerExp;
    /// <summary>
    //// The experience/progress for next bar
    /// </summary>
	public UISlider expSlider;

	private float displayExp = -0.01f;
	private float updateExpSpeed = 2f;

    private void Awake()
    {
        NotificationCenter.DefaultCenter . AddObserver(this,"UpdatePlayerStats");
    }

	void Start () 
    {
        UpdatePlayerStats();
  	}
	
    private void UpdatePlayerStats()
    {
        UpdateUI();
    }

	void UpdateUI()
    {
		StartCoroutine (updateExperienceBar ());
		playerLevel.text = App.Player.level.ToString();
	}

	public IEnumerator updateExperienceBar() 
    {
		if (displayExp > (float)App.Player.experience)
			displayExp = -0.01f;
		updateExpSpeed = Mathf.Max (Mathf.Abs ((float)App.Player.experience - displayExp), 1f);

		while (displayExp < (float)App.Player.experience) 
        {
			displayExp = Mathf.MoveTowards (displayExp, (float)App.Player.experience, Time.deltaTime * updateExpSpeed);
			var percentage = ExperiencePercent();

			playerExp.text = string.Format ("{0:F2}%", Mathf.Min (percentage * 100, 100));
			if (App.Player.experience > 0) 
            {
				expSlider.sliderValue = Mathf.Max (percentage, 0.01f);
			} 
            else 
            {
				expSlider.sliderValue = 0f;
			}
			yield return null;
		}
	}

	public float ExperiencePercent()
    {
		return Mathf.Max((float)(displayExp / Economy.xpNeeded), 0f);
	}
}
