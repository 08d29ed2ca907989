/*
 * The start: does the engine's part of a device run. As the first scene would, it holds the
 * GameObject named SolitaireApp.GAME_OBJECT_NAME with the SolitaireApp component; then it runs
 * the player loop for the seconds given (default 5), sends OnApplicationQuit and exits. The game
 * server stand-in runs beside it on 127.0.0.1 (port: SOLITAIRE_SERVER_PORT, default 5080).
 */
using System.Globalization;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 5f;
		GameServer.Server server = new GameServer.Server();
		server.Start(GameServer.Server.ConfiguredPort());
		new GameObject(SolitaireApp.GAME_OBJECT_NAME).AddComponent<SolitaireApp>();
		PlayerLoop.RunSeconds(seconds);
		PlayerLoop.Quit();
		server.Stop();
		return 0;
	}
}
