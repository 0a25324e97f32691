// The player: does the host's part (the Unity player and the phone). `dotnet run --project player [SCENE]`
// plays the first scene (or SCENE) and takes the typed commands of the README from standard input.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		return Player.Run(Console.In, Console.Out, args.Length > 0 ? args[0] : "Logo");
	}
}
