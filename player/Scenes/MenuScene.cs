// The MenuScene scene: the base. The camera at (0, 2.226, -9.974) looks along +z at the base on the
// plane z = 0: resources and single buildings in the top row, barracks and the second factory below,
// then the supplies; the shop and story buttons (hidden until shown) above. Each building's thunder
// button sits above and to the right of it, nearer the camera, so that no tap meets the wrong collider.
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static void Menu()
	{
		Camera camera = MainCamera(new Vector3(0, 2.226f, -9.974f), new Vector3(0, 2.226f, 0));
		camera.gameObject.AddComponent<PinchZoom>();
		camera.gameObject.AddComponent<MenuTouchDrag>().MainCamera = camera.gameObject;
		Obj("AndroidManager", Vector3.zero).AddComponent<AndroidManager>();

		GameObject manager = Obj("MenuManager", Vector3.zero);
		manager.AddComponent<AudioSource>();
		manager.AddComponent<SpeedBtn>();
		MenuManager m = Sounds(manager.AddComponent<MenuManager>());
		m.MainCamera = camera.gameObject;
		m.myFont = Blank<Font>("font");

		// The ground behind the base: a press that begins on it is no tap on a resource.
		Box("Ground", new Vector3(2.5f, 2, 1), new Vector3(40, 24, 0.2f));
		// Resources, boosters and the buildings (x steps of 2.2).
		m.Mineral = Box("Mineral", new Vector3(-8.8f, 5, 0), new Vector3(1.2f, 1.2f, 1.2f), null, "mineral");
		m.Mineral01 = Box("Mineral01", new Vector3(-8.8f, 5, 0), new Vector3(1.2f, 1.2f, 1.2f), null, "mineral", false);
		m.aBoosterObj = Box("Booster", new Vector3(-6.6f, 5, 0), Vector3.one, null, null, false);
		m.Gas = Building("Gas", -4.4f, 5, "gas");
		m.aBoosterGas = Box("BoosterGas", new Vector3(-2.2f, 5, 0), Vector3.one, null, null, false);
		m.EngineeringBay = Building("Engineering", 0, 5);
		m.Academy = Building("Academy", 2.2f, 5);
		m.Armery = Building("Armery", 4.4f, 5);
		m.Science = Building("Science", 6.6f, 5);
		m.Factory = new GameObject[] { Building("Factory01", 8.8f, 5), Building("Factory02", 0, 2.5f) };
		m.Barrack = new GameObject[4];
		for (int i = 0; i < 4; i++) m.Barrack[i] = Building("barrack0" + (i + 1), -8.8f + 2.2f * i, 2.5f);
		m.Supply = new GameObject[16];
		for (int i = 0; i < 16; i++) m.Supply[i] = Building("Supply" + (i + 1).ToString("00"), -8.8f + 2.2f * (i % 9), i < 9 ? 0 : -2.5f);

		// Prefabs the manager copies: the tap effect and the floating "+N" texts.
		m.effectT = Host.Asset("tap_effect", root => { });
		m.GetMTextObj = Host.Asset("GetMTextObj", root => { root.AddComponent<TextMesh>(); root.AddComponent<GetText>(); });
		m.GetGTextObj = Host.Asset("GetGTextObj", root =>
		{
			root.transform.position = new Vector3(-4.4f, 5.8f, -1);
			root.AddComponent<TextMesh>();
			root.AddComponent<GetGText>();
		});

		// Counters.
		m.aThunderTxt = Text<tk2dTextMesh>("ThunderTxt");
		m.aMineralTxt = Text<tk2dTextMesh>("MineralTxt");
		m.aGasTxt = Text<tk2dTextMesh>("GasTxt");
		m.aPopulNumTxt = Text<TextMesh>("PopulNumTxt");
		m.aPopulTotalNumTxt = Text<TextMesh>("PopulTotalNumTxt");
		m.aLiveOpenceNumTxt = Text<TextMesh>("LiveOpenceNumTxt");
		m.aLiveDepenceNumTxt = Text<TextMesh>("LiveDepenceNumTxt");
		m.aIronOpenceNumTxt = Text<TextMesh>("IronOpenceNumTxt");
		m.aIronDepenceNumTxt = Text<TextMesh>("IronDepenceNumTxt");
		m.aNuclearNumTxt = Text<TextMesh>("NuclearNumTxt");
		m.aLockNumTxt = Text<TextMesh>("LockNumTxt");
		m.aStormNumTxt = Text<TextMesh>("StormNumTxt");
		m.aMarin_Pupul_Num = Text<tk2dTextMesh>("Marin_Pupul_Num");
		m.aNinja_Pupul_Num = Text<tk2dTextMesh>("Ninja_Pupul_Num");
		m.aGhost_Pupul_Num = Text<tk2dTextMesh>("Ghost_Pupul_Num");
		m.aTempler_Pupul_Num = Text<tk2dTextMesh>("Templer_Pupul_Num");
		m.aGoliath_Pupul_Num = Text<tk2dTextMesh>("Goliath_Pupul_Num");
		m.aTank_Pupul_Num = Text<tk2dTextMesh>("Tank_Pupul_Num");

		// The effects a new unit plays.
		m.aMarinPung = Text<ParticleSystem>("MarinPung").gameObject;
		m.aNinjaPung = Text<ParticleSystem>("NinjaPung").gameObject;
		m.aGhostPung = Text<ParticleSystem>("GhostPung").gameObject;
		m.aTemplerPung = Text<ParticleSystem>("TemplerPung").gameObject;
		m.aGoliathPung = Text<ParticleSystem>("GoliathPung").gameObject;
		m.aTankPung = Text<ParticleSystem>("TankPung").gameObject;

		// Popups (buttons send their methods: the player's `press`).
		m.aCtrUnitPopUp = PopUp<CtrUnitPopUp>("unit_popup");
		m.aCtrFUnitPopUp = PopUp<CtrFUnitPopUp>("funit_popup");
		m.aCtrAcademyPopUp = PopUp<CtrAcademyPopUp>("academy_popup");
		m.aCtrSciencePopUp = PopUp<CtrSciencePopUp>("science_popup");
		m.aCtrLiveUpPopUp = PopUp<CtrLiveUpPopUp>("liveup_popup");
		m.aCtrIronUpPopUp = PopUp<CtrIronUpPopUp>("ironup_popup");
		CtrPopUp info = PopUp<CtrPopUp>("info_popup");
		info.content = Text<TextMesh>("content", info.transform.FindChild("normal").gameObject);

		// The shop and the story overlays, hidden until their buttons show them.
		m.StoreBG = Hidden("StoreBG");
		m.StoreMineral = Hidden("StoreMineral");
		m.StoreThunder = Hidden("StoreThunder");
		m.StoreText = Hidden("StoreText");
		m.StoreTextThunder = Hidden("StoreTextThunder");
		m.StoreTextAds = Hidden("StoreTextAds");
		m.StoreTextFew = Hidden("StoreTextFew");
		m.StoreFew = Hidden("StoreFew");
		m.StoreTextMany = Hidden("StoreTextMany");
		m.StoreMany = Hidden("StoreMany");
		m.StoreBuyButton = Button("buybtn", -8.8f);
		m.StoreBuyButtonThunder = Button("buybtnthunder", -6.6f);
		m.StoreAdsBuyButton = Button("buybtnads", -4.4f);
		m.StoreFewBuyButton = Button("buybtnfewmineral", -2.2f);
		m.StoreManyBuyButton = Button("buybtnmanymineral", 0);
		m.StoreCloseButton = Button("closebtn", 2.2f);
		m.StoryBG = Hidden("StoryBG");
		m.StoryText = Hidden("StoryText");
		m.StoryCloseButton = Button("storyclosebtn", 4.4f);
	}

	// A building, inactive until built: a renderer to dim, the gauge "BuildGage" and the thunder
	// button "Speedbtn" (shown while a job runs).
	static GameObject Building(string name, float x, float y, string tag = null)
	{
		GameObject b = Box(name, new Vector3(x, y, 0), Vector3.one, null, tag, false);
		b.AddComponent<Renderer>();
		GameObject gage = Obj("BuildGage", new Vector3(x, y - 0.7f, -0.5f), b);
		gage.AddComponent<TextMesh>();
		gage.AddComponent<AudioSource>();
		Sounds(gage.AddComponent<BuildingProcess>());
		Box("Speedbtn", new Vector3(x + 0.7f, y + 0.7f, -0.5f), new Vector3(0.3f, 0.3f, 0.3f), b, null, false);
		return b;
	}

	static T Text<T>(string name, GameObject parent = null) where T : Component
	{
		return Obj(name, Vector3.zero, parent).AddComponent<T>();
	}

	static T PopUp<T>(string name) where T : Component
	{
		GameObject p = Obj(name, new Vector3(0, 2.226f, -5));
		Obj("normal", p.transform.position, p, null, false);
		return p.AddComponent<T>();
	}

	static GameObject Hidden(string name) { return Obj(name, new Vector3(0, 7, 1), null, null, false); }

	static GameObject Button(string tag, float x) { return Box(tag, new Vector3(x, 7, 0), Vector3.one, null, tag, false); }

	// Blank sounds for every AudioClip field of a script.
	static T Sounds<T>(T script) where T : Component
	{
		foreach (FieldInfo f in typeof(T).GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(script, Blank<AudioClip>(f.Name));
		return script;
	}

	// The story and tour of the first start, the exit popup of the Back key, the unit pictures.
	static void MenuPrefabs()
	{
		Host.Asset("tutorial_obj", root =>
		{
			CtrStory story = root.AddComponent<CtrStory>();
			story.aTutorialObj = Obj("story", Vector3.zero, root);
			story.aStoryTxt = Text<TextMesh>("story_txt", story.aTutorialObj);
			story.aDiscObj = Obj("tour", Vector3.zero, root, null, false);
			story.aDiscriptTxt = Text<TextMesh>("tour_txt", story.aDiscObj);
			for (int i = 1; i <= 12; i++)
				typeof(CtrStory).GetField("aHandObj" + i.ToString("00")).SetValue(story, Obj("hand" + i.ToString("00"), Vector3.zero, story.aDiscObj, null, i == 1));
		});
		Host.Asset("exit_popup_ctr", root => root.AddComponent<CtrlExitPopUp>());
		foreach (string unit in new[] { "marine", "tank", "ghost", "goliat", "ninja", "templer", "marine_b", "tank_b", "ghost_b", "goliath_b", "ninja_b", "templer_b" })
			Host.Assets[unit] = Blank<Texture>(unit);
	}
}
