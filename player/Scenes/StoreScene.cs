// The StoreScene scene.
using UnityEngine;

public static partial class Scenes
{
	static void Store()
	{
	}
}
