/*
 * Shows the points-earned banner one entry at a time. ClubContribution puts the points, reason and
 * count on a static queue and asks the window manager to show the singleton's object at the given
 * priority. Each time the object is enabled it takes one entry and fills its two labels, and when
 * disabled it asks to be shown again while entries remain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClubScoreNotificationManager : ConnectionlessPopupSingleton<ClubScoreNotificationManager> {
	private class QueuedContributionNotification
	{
		public int points;
		public ContributionCondition condition = ContributionCondition.FLUSH_OR_BETTER;
		public int number = 1;
		
		public QueuedContributionNotification (int clubPoints, ContributionCondition clubContext, int numContributions)
		{
			points = clubPoints;
			condition = clubContext;
			number = numContributions;
		}
	}
	private static Queue<QueuedContributionNotification> ContributionQueue = new Queue<QueuedContributionNotification>();
	[SerializeField] private UILabel clubGainContext;
	[SerializeField] private UILabel clubPointsAmount;

	public static void ClubContribution(int clubPoints, ContributionCondition clubContext, int priority, int numContributions){
		// Players new to clubs get no banner, and nothing is queued for them.
		if (UIClub.UserIsClubsNoob) return;
		
		QueuedContributionNotification qcn = new QueuedContributionNotification(clubPoints,clubContext,numContributions);

		ContributionQueue.Enqueue(qcn);
        AbstractWindowsManager.Instance.AddToQueue(ClubScoreNotificationManager.Instance.gameObject, priority);
	}

	void OnEnable() {
		// Each enable uses up exactly one entry, and Queue.Dequeue throws if the object is enabled
		// with the queue empty.
		QueuedContributionNotification qcn = ContributionQueue.Dequeue();
		ClubScoreNotificationManager.Instance.clubGainContext.text = GetLocalizedStringFromContext(qcn.condition, qcn.number);
		ClubScoreNotificationManager.Instance.clubPointsAmount.text = string.Format(Localization.Localize("add_club_points"),qcn.points.ToString());
	}

	void OnDisable(){
		// Asks again at priority 0, so the remaining banners follow one after another.
		if(ContributionQueue.Count > 0)
			AbstractWindowsManager.Instance.AddToQueue(gameObject, 0);
	}
	
	/// <summary>
	/// Only four conditions have text; any other, FLUSH_OR_BETTER included, returns a message
	/// naming the condition. The count argument is not read.
	/// </summary>
	private static string GetLocalizedStringFromContext(ContributionCondition clubContext, int numContributions)
	{
		if (clubContext == ContributionCondition.LEVEL_UP)
			return Localization.Localize("LEVEL_UP");
		else if (clubContext == ContributionCondition.PURCHASE_PACKAGE)
			return Localization.Localize("made_purchase");
		else if (clubContext == ContributionCondition.BONUS_COLLECT)
			return Localization.Localize("bonus_collected");
		else if (clubContext == ContributionCondition.BIG_WIN)
		{
			// Line breaks in the localized big-win text are replaced by spaces.
			string bigWin = Localization.Localize("BIG_WIN!").Replace("\n", " ");
			return bigWin;
		}
		
		return "ClubScoreNotificationManager.GetLocalizedStringFromContext failed on " + clubContext.ToString();
	}
}
