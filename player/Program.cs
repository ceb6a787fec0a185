using UnityEngine;

/// <summary>
/// The start: builds the boot scene and runs frames until the game asks for the menu's level.
/// </summary>
public static class Program
{
	public static int Main()
	{
		Boot.Scene();
		for (int frame = 0; frame < 3000 && Host.requestedLevel < 0; frame++)
			Host.Frame();
		System.Console.WriteLine(Host.requestedLevel < 0 ? "No level was requested" : "Level requested: " + Host.requestedLevel);
		return Host.requestedLevel < 0 ? 1 : 0;
	}
}
