/*
 * Shows a bet and a prize with group separators, for example bet 5000 as "Bet > 5,000".
 */
using UnityEngine;

public class UIEventDetailPlate : UIPlateBase 
{

    const int TASK_INDEX = 0;
    const int PRIZE_INDEX = 1;

    public void SetInfo(int bet, int prize)
    {
        string betString = "Bet > " + bet.ToString("#,##0");

        labels[TASK_INDEX].text = betString;
        labels[PRIZE_INDEX].text = prize.ToString("#,##0");
    }

}
