/*
 * Holds the reel game's state and settings as static fields, so any script can read them and they
 * outlive scene loads. The state machine is the GameStates enum: SetGameState jumps to a named
 * state, while SetNextGameState steps to the next one in declaration order. Start only switches
 * debug output on when the inspector flag is set and hides the loading dialog.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
	
	public static GameStates gameState;

	public static string version = "0.40b";
	/// <summary>
	/// Starts false, and Start sets it true only when enableDebugMode is set.
	/// </summary>
	public static bool debug = false;
	public bool enableDebugMode;

	public static bool windowShowing = false;
	public static int multiplier = 1;
	public static bool playing_freespins = false;
	public static float free_spin_score = 0;
	public static int free_spin_score_mult = 3;
	public static bool tumbler = false;
	public static bool playing_miniGame = false;
	public static float current_reward = 0;
	public static int current_lines_won = 0;
	public static float tumbler_total_reward = 0;
	public static int bonus_spins = 0;
	public static float bonus_spin_score = 0;
	public static bool power_up_active = false;
	public static int power_up_charge = 0;
	public static int power_up_charge_amt = 12;
	public static float power_up_charge_chance = 0.2857f;
	public static bool power_up_charge_hit = false;
	public static int power_up_drain_amt = 10;
	public static float bet = 1f;
	public static int lines = 30;
	public static int free_spins = 0;
	public static int free_spin_stars = 0;
	/// <summary>
	/// One lock flag for each of five entries, matching free_spin_stars.
	/// </summary>
	public static bool[] free_spin_stars_locked = new bool[5];
	public static int spins_gained = 0;
	public static int power_up_mult = 1;
	
	public static string currentGameName = "";
	
	public static Color levelReelsBG = new Color(0.25f, 0.44f, 0.55f, 1);
	public static Color levelBackground = new Color(0.65f, 0.85f, 0.92f, 1);
	public static Color buttonColor = new Color(0.03f, 1, 0.57f, 1);
	
	public static float price = 1;
	public static int levelEnableSet = 0;
	public static string numberFormat = "#,##0";
	private static bool firstFreeSpinEver = true;
	
	public static string backgroundSetName = "BG_Pillar";
	public static string loadScreenSetName = "";

	public static string lastSceneLoaded = null;
	
	/// <summary>
	/// Declaration order matters, because SetNextGameState moves by the numeric value.
	/// </summary>
	public enum GameStates
	{
		loading,
		ready,
		windUp,
		spinning,
		relinquishing,
		otherWindow,
		quitting
	}
	
	public void Start()
	{
		if(enableDebugMode)
		{
			debug = true;
		}
		
		LoadingDialogPlugin.hide();
	}
	
	/// <summary>
	/// Adds one to the enum value, so ready becomes windUp; from quitting the result is 7, which is
	/// not a named state, and nothing wraps it around.
	/// </summary>
	public static void SetNextGameState()
	{
		gameState = (GameStates)((int)gameState + 1);
	}
	
	public static void SetGameState(GameStates g)
	{
		if(gameState != g)
		{
			gameState = g;
		}
	}

}
