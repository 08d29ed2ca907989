/*
 * Plain data record for a commendable club member: id, display name, contribution amount and
 * avatar id.
 */
using MiniJSON;

public class Commendable
{
	
	public string id;
	public string playerName;
	public int contribution;
	public int avatarID;
	
	public Commendable(string id, string playerName, int contribution, int avatarID)
	{
		this.id = id;
		this.playerName = playerName;
		this.contribution = contribution;
		this.avatarID = avatarID;
	}
}
