// The SearchScene scene: the planet map.
using UnityEngine;

public static partial class Scenes
{
	static void Search()
	{
		Camera camera = MainCamera(new Vector3(0, 1, -10), new Vector3(0, 1, 0));
		Obj("AndroidManager", Vector3.zero).AddComponent<AndroidManager>();
		GameObject manager = Obj("SearchManager", Vector3.zero);
		manager.AddComponent<AudioSource>();
		manager.AddComponent<PlanetTouchDrag>();
		PressPlanet press = manager.AddComponent<PressPlanet>();
		press.MainCamera = camera;
		press.LTexture = Blank<Texture>("loading");
		press.audioClipButton = Blank<AudioClip>("button");
		press.audioClipWelcome = Blank<AudioClip>("welcome");
		press.myFont = Blank<Font>("font");
		press.aHand = Obj("aHand", new Vector3(-8, 2, -1), null, null, false);
		// Fourteen planets along x, above and below the camera's line of sight so that a drag
		// from the screen's centre ends on none of them; each cleared marker sits on its planet.
		GameObject[] marks = new GameObject[12];
		for (int i = 0; i < 14; i++)
		{
			string n = (i + 1).ToString("00");
			Vector3 at = new Vector3(-8 + 2.8f * i, i % 2 == 0 ? 3 : -1, 0);
			GameObject planet = Obj("planet" + n, at, null, "planet" + n);
			planet.AddComponent<SphereCollider>().radius = 1f;
			Obj("Toon Smoke 04 PS", at, planet).AddComponent<ParticleSystem>();
			if (i < 12) marks[i] = Obj("D_" + n, at + new Vector3(0, 0, -1.5f), null, null, false);
		}
		press.D_01 = marks[0]; press.D_02 = marks[1]; press.D_03 = marks[2]; press.D_04 = marks[3];
		press.D_05 = marks[4]; press.D_06 = marks[5]; press.D_07 = marks[6]; press.D_08 = marks[7];
		press.D_09 = marks[8]; press.D_10 = marks[9]; press.D_11 = marks[10]; press.D_12 = marks[11];
	}
}
