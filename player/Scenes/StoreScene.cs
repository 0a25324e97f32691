// The StoreScene scene: the store's buttons send to CtrStore; purchases go through AndroidManager,
// whose answers the phone sends to the scene object "AndroidManager".
using UnityEngine;

public static partial class Scenes
{
	static void Store()
	{
		Obj("CtrStore", Vector3.zero).AddComponent<CtrStore>();
		Obj("AndroidManager", Vector3.zero).AddComponent<AndroidManager>();
	}
}
