// Runs the game server stand-in on its own (dotnet run --project stubs/GameServer) until Ctrl+C.
using System;
using System.Threading;

namespace GameServer
{
	static class Program
	{
		static void Main()
		{
			int port = Server.ConfiguredPort();
			Server server = new Server();
			server.Start(port);
			Console.WriteLine("Game server stand-in on http://127.0.0.1:" + port + "/");
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
			stop.WaitOne();
			server.Stop();
		}
	}
}
