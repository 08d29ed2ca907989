/*
 * Where an interstitial ad is asked for. The global alias lets scripts name it without the
 * namespace too.
 */
global using InterstitialContext = BelriNia.Enums.InterstitialContext;

namespace BelriNia.Enums
{
	public enum InterstitialContext
	{
		AUTO,
		MAIN_LOOP,
		OOCFLOW,
		QUITBUTTON,
		EXTERNAL_FEATURE
	}
}
