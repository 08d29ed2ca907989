/*
 * Static game-economy tables and state: level progression, XP thresholds, periodic and starting
 * rewards, a rotating secret bonus and duel bet brackets. initEcon resets progression to level 1,
 * and setLevel replays gainLevelSolitaire one level at a time. Because of that replay, xpNeeded
 * and the secret bonus schedule are rebuilt step by step rather than computed directly. Bet
 * contributions are kept across sessions in PlayerPrefs and feed the credits bonus when its turn
 * in the cycle comes.
 */
using System;
using P31RestKit;
using UnityEngine;

public class Economy
{
		/// <summary>
		/// PlayerPrefs key for the accumulated bet contribution, stored as decimal text.
		/// </summary>
		static string prefkey = "SecretBonusContrib";

		public static bool initialized = false;
		
		public static int currentLevel = 0;
		public static int xpNeeded = 0;
		public static float xpThrottle = 0.117f;
		
		public static int levelCreditBonus = 0;
		public static int levelCoinBonus = 0;
		public static int levelKeyBonus = 0;
		public static int levelPowerupBonus = 3;

		public static int periodicCreditBonus = 200;
		public static int periodicIntervalSeconds = 4 * 3600; //normally 4 * 3600
		public static int reminderIntervalSeconds = 24 * 3600;
		public static int periodicPowerupBonus = 1;
		
		public static int initialCredits = 350;
		public static int initialCoins = 0;
		public static int initialKeys = 0;
		public static int initialPowerups = 20;
		public static int initialFreeCards = 10;
		
		static decimal secretCreditBonusMin = 0;
		public static int nextSecretCreditBonusLevel = 0;
		public static bool awardSecretCreditBonus = false;
		public static decimal secretCreditBonus = 0;

		public static int secretPowerupBonus = 0;
		public static int secretFreeCardBonus = 0;
		
		public enum SecretBonusType
		{
			Credits,
			Powerups,
			FreeCards
		};
		
		/// <summary>
		/// secretBonusTypeIndex walks this list cyclically, so each cycle of six awards gives
		/// credits three times, powerups twice and free cards once.
		/// </summary>
		static SecretBonusType[] secretBonusTypeList = new SecretBonusType[]
		{
			SecretBonusType.Credits, 
			SecretBonusType.Powerups, 
			SecretBonusType.Credits, 
			SecretBonusType.Powerups, 
			SecretBonusType.Credits, 
			SecretBonusType.FreeCards
		};
		static int secretBonusTypeIndex = 0;
		public static SecretBonusType secretBonusType = SecretBonusType.Credits;

		//Duels bets
		public static decimal hardMinBet = 55.0m;
		public static decimal hardMaxBet = 990000000000000.0m;
		
		/// <summary>
		/// One row per League.Type in enum order, and the last value of each row is that league's
		/// upper bet bound. For example, a bet of 20000 exceeds 5000 and falls in row 1, SILVER.
		/// </summary>
		public static decimal[][] duelsLeagueBet = new decimal[][]
		{
			new decimal[]{100, 500, 1000, 1500, 2500, 5000},
			new decimal[]{10000, 25000, 50000},
			new decimal[]{100000, 250000, 500000},
			new decimal[]{1000000, 5000000, 10000000, 50000000},
			new decimal[]{100000000, 500000000, 1000000000, 10000000000}
		};
		
		public static void initEcon()
		{
				initialized = true;
				initEconForSolitaire();
		}

		public static void setLevel(int lev)
		{
				// Going to a lower level restarts from level 1, since levels can only be gained
				// forward.
				if (!initialized || lev < currentLevel)
				{
						initEcon();
				}

				// For example, setLevel(3) on a fresh state: init gives level 1 with 200 xp, then
				// levels 2 and 3 add 100 and 250, ending at 550.
				while (currentLevel < lev)
				{
						gainLevelSolitaire();
				}
		}
		
		public static int getPeriodicIntervalSeconds()
		{
			// An active two-hour special replaces the default four-hour interval.
			if (SpecialsManager.IsActive(SpecialsManager.bonus_each_2_hours))
			{
				return 2*3600;
			}
			return periodicIntervalSeconds;
		}
		
		public static int getPeriodicCreditsBonus()
		{
			if (SpecialsManager.IsActive(SpecialsManager.double_bonus_collect))
			{
				return periodicCreditBonus * 2;
			}
			return periodicCreditBonus;
		}
	
		static void initEconForSolitaire()
		{
				currentLevel = 0;
				xpNeeded = 0; //initial level needs 0 xp
				awardSecretCreditBonus = false;
				
				secretCreditBonusMin = 0;
				nextSecretCreditBonusLevel = 7;
				
				secretPowerupBonus = 15;
				secretFreeCardBonus = 8;
				secretBonusType = SecretBonusType.Credits;
				// Starts at -1 so the first award lands on index 0, Credits.
				secretBonusTypeIndex = -1;
				
				xpThrottle = 0.117f;
						
				gainLevelSolitaire();//jump to 1, since there is no level 0
		}
	
		static void gainLevelSolitaire()
		{
				currentLevel++;
		
				// xpNeeded is cumulative: each branch adds the step for the level just reached.
				if (currentLevel == 1)
				{
						xpNeeded += 200;
				}
				else if (currentLevel == 2)
				{
						xpNeeded += 100;
				}
				else if (currentLevel >= 3 && currentLevel <= 4)
				{
						xpNeeded += 250;
				}
				else if (currentLevel >= 5 && currentLevel <= 6)
				{
						xpNeeded += 400;
				}
				else if (currentLevel == 7)
				{
						xpNeeded += 100;
				}
				else if (currentLevel == 8)
				{
						xpNeeded += 2100;
				}
				else if (currentLevel == 9)
				{
						xpNeeded += 1200;
				}
				else if (currentLevel >= 10 && currentLevel <= 19)
				{	
						xpNeeded += 500;
				}
				else if (currentLevel >= 20 && currentLevel <= 50)
				{
						xpNeeded += 1000;
				}
				else if (currentLevel >= 51 && currentLevel <= 75)
				{
						xpNeeded += 2500;
				}
				else if (currentLevel >= 75 && currentLevel <= 90)
				{
						xpNeeded += 5000;
				}
				else
				{
						xpNeeded += 10000;
				}

				xpThrottle = 0.117f;
				if (currentLevel <= 2)
				{
						xpThrottle = 0.314f;
				}
				else if (currentLevel <= 6)
				{
						xpThrottle = 0.237f;
				}

				// Grows by 25 per level and stays at 500 from level 20 on.
				levelCreditBonus = Math.Min(currentLevel * 25, 500);

				// Set on every award, whatever bonus type it turns out to be.
				awardSecretCreditBonus = (currentLevel >= nextSecretCreditBonusLevel);
				
				if (awardSecretCreditBonus)
				{
						// The first award comes at level 7, then 13, 20, 27 and so on, with the
						// gap depending on the level reached.
						if (  currentLevel   <  13 ) { nextSecretCreditBonusLevel += 6; }
						else if (currentLevel < 48) { nextSecretCreditBonusLevel += 7; }
						else if (currentLevel < 104) { nextSecretCreditBonusLevel += 8; }
						else if (currentLevel < 122) { nextSecretCreditBonusLevel += 9; }
						else if (currentLevel < 186) { nextSecretCreditBonusLevel += 16; }
						else if (currentLevel < 546) { nextSecretCreditBonusLevel += 36; }
						else { nextSecretCreditBonusLevel += 67; }

						secretBonusTypeIndex = (secretBonusTypeIndex + 1) % secretBonusTypeList.Length;
						secretBonusType = secretBonusTypeList[secretBonusTypeIndex];

						switch (secretBonusType)
						{
								case SecretBonusType.Credits:
										secretCreditBonusMin = secretCreditBonusMin + 500;
										// The larger of a floor that rises 500 per credits award
										// and the stored bet contribution, cut to a whole number;
										// the first credits award gives at least 500.
										secretCreditBonus = Math.Truncate(Math.Max(secretCreditBonusMin, getSecretBonusContrib()));
										break;
								case SecretBonusType.Powerups:
										secretPowerupBonus = secretPowerupBonus + 5;
										break;
								case SecretBonusType.FreeCards:
										secretFreeCardBonus = secretFreeCardBonus + 2;
										break;
						}
				}
		}

		static decimal getSecretBonusContrib()
		{
				decimal result = 0;
				if (PlayerPrefs.HasKey(prefkey))
				{
						result = decimal.Parse(PlayerPrefs.GetString(prefkey));
				}
				return result;
		}

		public static void addBetToSecretBonus(decimal betamt)
		{

				if (secretBonusTypeList[(secretBonusTypeIndex + 1) % secretBonusTypeList.Length] != SecretBonusType.Credits)
				{
						//if we don't know for sure the credit bonus is coming next, don't accumulate bet info 
						return;
				}

				decimal accumulation = getSecretBonusContrib();

				// Adds a random 0.75% to 1% of the bet; for example, a draw of 800 on a bet of
				// 10000 adds 80.
				decimal bet = betamt * (decimal)RandomSet.singleInRange(750, 1000) / 100000; 
				
				accumulation = accumulation + bet;
				PlayerPrefs.SetString(prefkey, accumulation.ToString());
		}

		public static void resetSecretBonusContrib()
		{
				// Clears the contribution, so later bets accumulate again from zero.
				PlayerPrefs.SetString(prefkey, "0");
		}

		public static int getBet(int index)
		{
    		// Ignores index and returns 55, the value of hardMinBet.
    		return 55;
		}

}
