/*
 * Plain data record pairing a player name and contribution with a group number.
 */
using MiniJSON;

public class Commendation
{
	
	public string playerName;
	public int contribution;
	public int groupNum;
	
	public Commendation(string playerName, int contribution, int groupNum)
	{
		this.playerName = playerName;
		this.contribution = contribution;
		this.groupNum = groupNum;
	}
}
