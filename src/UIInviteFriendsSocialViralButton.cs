/*
 * Opens the contacts picker with every contact preselected and no reward, filling the SMS and
 * email texts from config with the recommender URL appended.
 */
using UnityEngine;
using pririto.plugins;

public class UIInviteFriendsSocialViralButton : MonoBehaviour
{
    string URL
    {
        get
        {
            return App.Config.recommenderUrl;
        }
    }

    public void OnClick()
	{
        Debug.Log("#########################################SOCIAL########################");
        // Each message joins its config text and the URL with a single space.
        ContactsPlugin.SelectContacts(
            checkAll: true,
            rewardMultiplier: 0,
            rewardMax: 0,
            rewardType: "Chips",
            inviteMessage: "",
            smsMessage: App.Config.smsViralText + " " + App.Config.recommenderUrl,
            emailSubject: App.Config.emailSubjectViralText,
            emailBody: App.Config.emailBodyViralText + " " + App.Config.recommenderUrl);
    }
}
