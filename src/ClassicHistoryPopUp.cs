/*
 * Keeps two top-five lists of finishing times in seconds, one for each classic mode, and shows the
 * list for the current mode in labels. The lists are copied from the player properties on first
 * enable and kept in ascending order, with 0 marking an empty slot. HandleTime inserts a
 * qualifying time, refreshes the labels, then writes the lists back and saves. UpdateLabels,
 * GetBestTime and IsNewBestTime pick a list from Solitaire.Instance.gameMode (1 for one-card),
 * while HandleTime takes the mode as an argument and uses 3 for three-card.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ClassicHistoryPopUp : MonoSingleton<ClassicHistoryPopUp>
{
    public UILabel gameModeLabel;
    public UILabel[] timeLabels;

    private List<int> oneCardHistory;
    private List<int> threeCardHistory;

    private bool initialized = false;

    /// <summary>
    /// init runs only once, so later enables refresh the labels from the lists in memory, not from
    /// the stored properties.
    /// </summary>
    private void OnEnable()
    {
        if (!initialized)
        {
            init();
        }

        UpdateLabels();
    }

    public void init()
    {
        // Copied into lists so entries can be inserted and trimmed.
        int[] history3 = App.Player.Properties.classicTimesThreeCards;
        int[] history1 = App.Player.Properties.classicTimesOneCard;

        threeCardHistory = new List<int>();
        oneCardHistory = new List<int>();

        for(int i = 0; i < history3.Length; i++)
        {
            threeCardHistory.Add(history3[i]);
        }

        for (int i = 0; i < history1.Length; i++)
        {
            oneCardHistory.Add(history1[i]);
        }

        initialized = true;
    }

    public void UpdateLabels()
    {
        if(Solitaire.Instance.gameMode == 1)
        {
            // Assumes timeLabels has at least as many entries as the list. A 0 shows dashes; 3725
            // seconds shows as 01:02:05.
            for(int i = 0; i < oneCardHistory.Count; i++)
            {
                if (oneCardHistory[i] > 0)
                {
                    TimeSpan time = TimeSpan.FromSeconds(double.Parse(oneCardHistory[i].ToString()));
                    timeLabels[i].text = time.Hours.ToString("00") + ':' + time.Minutes.ToString("00") + ':' + time.Seconds.ToString("00");
                }
                else
                {
                    timeLabels[i].text = "- - : - - : - -";
                }
            }

            gameModeLabel.text = Localization.Localize("1_CARD");
        }
        else
        {
            for (int i = 0; i < threeCardHistory.Count; i++)
            {
                if (threeCardHistory[i] > 0)
                {
                    TimeSpan time = TimeSpan.FromSeconds(double.Parse(threeCardHistory[i].ToString()));
                    timeLabels[i].text = time.Hours.ToString("00") + ':' + time.Minutes.ToString("00") + ':' + time.Seconds.ToString("00");
                }
                else
                {
                    timeLabels[i].text = "- - : - - : - -";
                }
            }

            gameModeLabel.text = Localization.Localize("3_CARD");
        }
    }

    public void SaveHistory()
    {
        // Writes the first five entries of each list back into the property arrays, then persists
        // them.
        for(int i = 0; i < 5; i++)
        {
            App.Player.Properties.classicTimesThreeCards[i] = threeCardHistory[i];
            App.Player.Properties.classicTimesOneCard[i] = oneCardHistory[i];
        }

        App.Player.Properties.Save();
    }

    public string GetBestTime()
    {
        if (Solitaire.Instance.gameMode == 1)
        {
            if (oneCardHistory[0] > 0)
            {
                TimeSpan time = TimeSpan.FromSeconds(double.Parse(oneCardHistory[0].ToString()));
                return time.Hours.ToString("00") + ':' + time.Minutes.ToString("00") + ':' + time.Seconds.ToString("00");
            }
            else
                return "- - : - - : - -";
        }
        else
        {
            if (threeCardHistory[0] > 0)
            {
                TimeSpan time = TimeSpan.FromSeconds(double.Parse(threeCardHistory[0].ToString()));
                return time.Hours.ToString("00") + ':' + time.Minutes.ToString("00") + ':' + time.Seconds.ToString("00");
            }
            else
                return "- - : - - : - -";
        }
    }

    public void HandleTime(int newTime, int gameMode)
    {
        // Mode 3 selects the three-card list, and any other value selects the one-card list. This
        // loop only checks that the time qualifies; UpdateSavedTime finds the slot.
        if (gameMode == 3)
        {
            for (int i = 0; i < threeCardHistory.Count; i++)
            {
                if (newTime < threeCardHistory[i] || threeCardHistory[i] == 0)
                {
                    UpdateSavedTime(newTime, threeCardHistory);
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < oneCardHistory.Count; i++)
            {
                if (newTime < oneCardHistory[i] || oneCardHistory[i] == 0)
                {
                    UpdateSavedTime(newTime, oneCardHistory);
                    break;
                }
            }
        }

        UpdateLabels();
        SaveHistory();
    }

    /// <summary>
    /// Inserts before the first slower or empty entry, then drops the last entry to keep five.
    /// Example: [60, 90, 0, 0, 0] with 75 becomes [60, 75, 90, 0, 0]. A time that beats no entry is
    /// not inserted.
    /// </summary>
    public void UpdateSavedTime(int time, List<int> history)
    {
        for (int i = 0; i < history.Count; i++)
        {
            if (time < history[i] || history[i] == 0)
            {
                history.Insert(i, time);
                break;
            }
        }

        if (history.Count > 5)
        {
            history.RemoveAt(history.Count - 1);
        }
    }

    /// <summary>
    /// True when the time would enter the list at any position, not only first place; an empty (0)
    /// slot always qualifies.
    /// </summary>
    public bool IsNewBestTime(int time)
    {
        if(Solitaire.Instance.gameMode == 1)
        {
            for (int i = 0; i < oneCardHistory.Count; i++)
            {
                if (time < oneCardHistory[i] || oneCardHistory[i] == 0)
                {
                    return true;
                }
            }

            return false;
        } 
        else
        {
            for (int i = 0; i < threeCardHistory.Count; i++)
            {
                if (time < threeCardHistory[i] || threeCardHistory[i] == 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
