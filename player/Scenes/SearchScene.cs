// The SearchScene scene.
using UnityEngine;

public static partial class Scenes
{
	static void Search()
	{
	}
}
