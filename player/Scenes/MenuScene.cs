// The MenuScene scene.
using UnityEngine;

public static partial class Scenes
{
	static void Menu()
	{
	}

	static void MenuPrefabs()
	{
	}
}
