// The BridgeScene scene: the way to the planet map and the opponent search.
using UnityEngine;

public static partial class Scenes
{
	static void Bridge()
	{
		Obj("BridgeGameManager", Vector3.zero).AddComponent<BridgeGameManager>();
		// The opponent-search popup, shown by its button; its text blinks while it searches.
		GameObject popup = Obj("search_popup_ctr", Vector3.zero, null, null, false);
		GameObject txt = Obj("txt", Vector3.zero, popup);
		txt.AddComponent<Renderer>();
		popup.AddComponent<CtrSearchPopUp>().txt = txt.AddComponent<TextMesh>();
	}
}
