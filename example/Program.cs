using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>
/// The host's part and no more: like the Unity player loading the boot scene, it puts ManagerInit
/// on a GameObject and runs frames until the main menu is open (exit 0), the game reaches
/// FatalException (1), the connection fails (3) or the time-out passes (2).
/// Usage: Example [timeout seconds, default 30].
/// </summary>
public static class Program
{
	const float FrameSeconds = 1f / 30f;

	public static int Main(string[] args)
	{
		double timeoutSeconds = args.Length > 0 ? double.Parse(args[0]) : 30;

		var scene = new GameObject("ManagerInit");
		scene.AddComponent<ManagerInit>();

		var clock = Stopwatch.StartNew();
		while (true) {
			PlayerLoop.Step(FrameSeconds);

			if (MainMenu.ActiveInstance != null) {
				Console.WriteLine("Example: main menu open.");
				return 0;
			}
			if (Game.CurrentState == GameRunningState.FatalException) {
				Console.WriteLine("Example: the game reached FatalException.");
				return 1;
			}
			if (DisconnectedMenu.ActiveInstance != null) {
				Console.WriteLine("Example: no connection to the game server.");
				return 3;
			}
			if (clock.Elapsed.TotalSeconds > timeoutSeconds) {
				Console.WriteLine("Example: time-out after {0} s in state {1}.", timeoutSeconds, Game.CurrentState);
				return 2;
			}
			Thread.Sleep((int)(FrameSeconds * 1000));
		}
	}
}
