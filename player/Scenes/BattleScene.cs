// The BattleScene scene.
using UnityEngine;

public static partial class Scenes
{
	static void Battle()
	{
	}

	static void BattlePrefabs()
	{
	}
}
