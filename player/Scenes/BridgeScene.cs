// The BridgeScene scene.
using UnityEngine;

public static partial class Scenes
{
	static void Bridge()
	{
	}
}
