// The scenes the player builds in code, with only the objects the scripts use, and the printouts of
// the `state` and `show` commands.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Maps each scene name to its builder, then registers the prefab assets once for all scenes.
	/// </summary>
	public static void Register()
	{
		Host.Scenes["Logo"] = Logo;
		Host.Scenes["TitleScene"] = Title;
		Host.Scenes["MenuScene"] = Menu;
		Host.Scenes["StoreScene"] = Store;
		Host.Scenes["BridgeScene"] = Bridge;
		Host.Scenes["SearchScene"] = Search;
		Host.Scenes["example1"] = Battle;
		Prefabs();
		MenuPrefabs();
		BattlePrefabs();
	}

	// Art, sound and fonts are blank placeholders.
	static T Blank<T>(string name) where T : UnityEngine.Object, new() { T t = new T(); t.name = name; return t; }

	/// <summary>
	/// The position is set after parenting, as a world position. The object is deactivated last, so
	/// tag and parent are already in place.
	/// </summary>
	public static GameObject Obj(string name, Vector3 position, GameObject parent = null, string tag = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = position;
		if (tag != null) go.tag = tag;
		if (!active) go.SetActive(false);
		return go;
	}

	public static GameObject Box(string name, Vector3 position, Vector3 size, GameObject parent = null, string tag = null, bool active = true)
	{
		GameObject go = Obj(name, position, parent, tag, active);
		// The collider size is what a tap on the box meets.
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	static Camera MainCamera(Vector3 position, Vector3 lookAt)
	{
		// The MainCamera tag lets Camera.main, which the player's screen points use, find this
		// camera. Battle later overrides the LookAt rotation.
		GameObject go = Obj("Main Camera", position, null, "MainCamera");
		go.transform.LookAt(lookAt);
		go.AddComponent<AudioSource>();
		return go.AddComponent<Camera>();
	}

	/// <summary>An object of the scene by name: the active one first, else an inactive one.</summary>
	public static GameObject Named(string name)
	{
		// GameObject.Find returns only active objects. Failing that, a copy of Host.Objects is
		// scanned: the implicit bool test skips destroyed objects, and the first match wins.
		GameObject go = GameObject.Find(name);
		if (go != null) return go;
		foreach (GameObject o in Host.Objects.ToArray()) if (o.name == name && o) return o;
		// Run's catch prints this message as "[player] no object NAME".
		throw new Exception("no object " + name);
	}

	static void Logo()
	{
		Obj("Logo", Vector3.zero).AddComponent<Logo>();
	}

	static void Title()
	{
		Camera camera = MainCamera(new Vector3(0, 0, -10), Vector3.zero);
		Title title = Obj("Title", Vector3.zero).AddComponent<Title>();
		title.MainCamera = camera;
		title.myFont = Blank<Font>("font");
		Box("start", new Vector3(0, -1, 0), new Vector3(4, 1, 1), null, "start");
		Box("linkbtn", new Vector3(3, 2, 0), new Vector3(1, 1, 1), null, "linkbtn");
	}

	// The notice popup that every scene opens.
	static void Prefabs()
	{
		Host.Asset("noti_popup_ctr", root =>
		{
			// `normal` starts inactive, so `press` refuses the popup's buttons until the popup's
			// script shows it.
			GameObject normal = Obj("normal", Vector3.zero, root, null, false);
			CtrNotiPopUp noti = root.AddComponent<CtrNotiPopUp>();
			noti.txt = Obj("txt", Vector3.zero, normal).AddComponent<TextMesh>();
			noti.aCircle = Obj("aCircle", Vector3.zero, normal);
		});
	}

	public static string State()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine("scene " + Host.Scene);
		s.AppendLine("mineral " + GameVar.Mineral + ", gas " + GameVar.Gas + ", thunder " + GameVar.Thunder + ", elf " + GameVar.Elf);
		s.AppendLine("population " + GameVar.Population + " of " + GameVar.TotalPupul);
		s.AppendLine("units: marine " + GameVar.Marine + ", tank " + GameVar.Tank + ", ghost " + GameVar.Ghost + ", ninja " + GameVar.Ninja + ", goliath " + GameVar.Goliath + ", templer " + GameVar.Templer);
		s.AppendLine("upgrades: live offence " + GameVar.LiveUnit_Opence_Upgrade + ", live defence " + GameVar.LiveUnit_Depence_Upgrade + ", iron offence " + GameVar.IronUnit_Opence_Upgrade + ", iron defence " + GameVar.IronUnit_Depence_Upgrade + ", endorphin " + GameVar.SteamPec_Upgrade);
		s.AppendLine("spells: storm " + GameVar.Storm_Amount + ", space warps " + GameVar.Lock_Amount + ", nuclear " + GameVar.Nuclear_Amount);
		// Index 0 holds planet 1's flag, through index 13 for planet 14.
		bool[] cleared = { GameVar.P1_Clear, GameVar.P2_Clear, GameVar.P3_Clear, GameVar.P4_Clear, GameVar.P5_Clear, GameVar.P6_Clear, GameVar.P7_Clear, GameVar.P8_Clear, GameVar.P9_Clear, GameVar.P10_Clear, GameVar.P11_Clear, GameVar.P12_Clear, GameVar.P13_Clear, GameVar.P14_Clear };
		List<string> planets = new List<string>();
		// With P1 and P3 cleared, the list reads "1 3".
		for (int i = 0; i < cleared.Length; i++) if (cleared[i]) planets.Add((i + 1).ToString());
		// Append rather than AppendLine, so the printout has no trailing newline.
		s.Append("cleared planets: " + (planets.Count == 0 ? "none" : string.Join(" ", planets)) + "; entering " + GameVar.EnterPlanet + "; mineral sort " + GameVar.MineralSort);
		return s.ToString();
	}

	public static string Show(GameObject go)
	{
		StringBuilder s = new StringBuilder();
		Show(go, s, "");
		// Each object's line ends in "\n"; TrimEnd removes only the last one.
		return s.ToString().TrimEnd();
	}

	static void Show(GameObject go, StringBuilder s, string indent)
	{
		// activeInHierarchy, so the child of an inactive parent reads inactive.
		s.Append(indent + go.name + (go.activeInHierarchy ? " (active)" : " (inactive)"));
		if (go.tag != "Untagged") s.Append(" tag " + go.tag);
		TextMesh text = go.GetComponent<TextMesh>();
		if (text != null) s.Append(" text \"" + text.text + "\"");
		tk2dTextMesh tk = go.GetComponent<tk2dTextMesh>();
		// Both text kinds are checked, so an object carrying both prints two texts.
		if (tk != null) s.Append(" text \"" + tk.text + "\"");
		tk2dSprite sprite = go.GetComponent<tk2dSprite>();
		if (sprite != null) s.Append(" sprite " + sprite.spriteName);
		Renderer r = go.GetComponent<Renderer>();
		// A disabled renderer still prints its colour, followed by " hidden".
		if (r != null) s.Append(" colour " + r.material.color + (r.enabled ? "" : " hidden"));
		s.Append(" at " + go.transform.position);
		Camera cam = go.GetComponent<Camera>();
		s.Append((cam != null ? " field of view " + cam.fieldOfView : "") + "\n");
		// Children are printed depth-first, each level indented two more spaces.
		foreach (Transform child in go.transform) Show(child.gameObject, s, indent + "  ");
	}
}
