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
        ContactsPlugin.SelectContacts(
            googleOnly: true,
            offset: 0,
            fetchNumber: 0,
            defaultCountry: "Chips",
            numberFilter: "",
            smsText: App.Config.smsViralText + " " + App.Config.recommenderUrl,
            emailSubject: App.Config.emailSubjectViralText,
            emailBody: App.Config.emailBodyViralText + " " + App.Config.recommenderUrl);
    }
}
