using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class BattleTests
{
	// A saved game (PlayerPrefs lines, the planets before N cleared) enters planet N from the map.
	static string Battle(Phone phone, int planet, string save, string commands)
	{
		for (int i = 1; i < planet; i++) save = "P" + i + "_Clear=1 " + save;
		File.WriteAllText(phone.Prefs, save.Replace(' ', '\n'));
		return phone.Run("load SearchScene\ntap planet" + planet.ToString("00") + "\nwait 1.4\n" + commands, "TitleScene");
	}

	// Five marines at the back of the front island, placed through the camera (x 120 .. 124).
	const string FiveMarines = "press TouchManager OnMarinDeckSelect\ntouch 1785 506\ntouch 1831 404\ntouch 1743 598\ntouch 1892 456\ntouch 1843 553\n";

	// A random source that always gives the middle of the range: the mines fall at (73.5, -17.5),
	// which the camera shows at pixel (816, 377).
	class Middle : System.Random
	{
		public override int Next(int min, int max) { return min + (max - min) / 2; }
		public override double NextDouble() { return 0.5; }
	}

	[Fact]
	public void SetUpPlacesPlanetDefendersCastleDecksAndMineNotice()
	{
		using Phone phone = new Phone();
		string first = Battle(phone, 1, "Elf=0", "show DMarine(Clone)\nshow Dcastle\nshow DeckMarin\nshow DeckElf\nshow noti_popup_ctr(Clone)");
		Assert.Contains("DMarine(Clone) (active) tag dmarine0 at (34.07, 24.77, -20.81)", first);
		Assert.Contains("Dcastle (active) tag dcastle", first);
		Assert.Contains("DeckMarin (active)", first);
		Assert.Contains("DeckElf (inactive)", first);
		Assert.Contains("no object noti_popup_ctr(Clone)", first);
		string mines = Battle(phone, 3, "Elf=2", "show noti_popup_ctr(Clone)\nshow DeckElf\nshow DMine(Clone)");
		Assert.Contains("text \"1.This planet has mines installed\n2.Mine is responsive to iron unit\"", mines);
		Assert.Contains("DeckElf (active)", mines);
		Assert.Contains("DMine(Clone) (active)", mines);
		// Stage 13 sets its templer like stage 14 does (it made a ghost for the tag).
		string thirteen = Battle(phone, 13, "", "show DTempler(Clone)");
		Assert.Contains("DTempler(Clone) (active) tag dtempler0", thirteen);
	}

	[Fact]
	public void PlacingUnitsTakesStockWithinTheStageLimit()
	{
		using Phone phone = new Phone();
		string output = Battle(phone, 1, "Marine=2 Tank=1 Population=4", string.Join("\n",
			"tap readyisland", "show msg_obj(Clone)", "wait 1.5",
			"press TouchManager OnghostDeckSelect", "tap readyisland", "show msg_obj(Clone)", "wait 1.5",
			"press TouchManager OnMarinDeckSelect", "tap readyisland", "state", "show InvadeTxt",
			"press TouchManager OnTankDeckSelect", "touch 1152 206", "press TouchManager OnMarinDeckSelect", "touch 1042 506",
			"state", "show InvadeTxt", "press TouchManager OnTankDeckSelect", "touch 1166 506", "show msg_obj(Clone)", "show OTank(Clone)"));
		string[] part = output.Split("> state");
		Assert.Contains("text \"Choose a unit\"", part[0]);
		Assert.Contains("text \"Selected unit is empty\"", part[0]);
		Assert.Contains("units: marine 1, tank 1", part[1]);
		Assert.Contains("population 3 of", part[1]);
		Assert.Contains("\"Input Population  1\"", part[1]);
		Assert.Contains("units: marine 0, tank 0", part[2]);
		Assert.Contains("population 0 of", part[2]);
		Assert.Contains("\"Input Population  4\"", part[2]);
		Assert.Contains("text \"exceeded the possible number of soldier\"", part[2]);
		Assert.Contains("OTank(Clone) (active) tag otank0", part[2]);
	}

	[Fact]
	public void StartNeedsPlacedUnits()
	{
		using Phone phone = new Phone();
		string output = Battle(phone, 1, "Marine=1 Population=1", "press TouchManager OnStartBattle\nshow noti_popup_ctr(Clone)\n" +
			"press TouchManager OnMarinDeckSelect\ntap readyisland\nshow OMarine(Clone)\npress TouchManager OnStartBattle\nwait 1\nshow OMarine(Clone)");
		Assert.Contains("text \"The unit can be placed to start a fight\"", output);
		Assert.Equal(true, phone.Value("GameVar", "BATTE_START"));
		MatchCollection at = Regex.Matches(output, @"OMarine\(Clone\) \(active\) tag omarine0 at (.*)");
		Assert.NotEqual(at[0].Groups[1].Value, at[1].Groups[1].Value);
	}

	[Fact]
	public void VictoryKillsDefendersClearsPlanetAndPaysLoot()
	{
		using Phone phone = new Phone();
		string output = Battle(phone, 1, "Marine=5 Population=5 Mineral=1000 Gas=1000", FiveMarines +
			"press TouchManager OnStartBattle\nwait 23.5\nshow Dcastle\nwait 0.1\nstate\nwait 2.4\nshow result_popup_ctr(Clone)\nwait 0.2\nshow result_popup_ctr(Clone)\n" +
			"wait 3.9\nshow result_popup_ctr(Clone)\nstate\npress result_popup_ctr(Clone) OnOkButton\nwait 0.1");
		string[] part = output.Split("> state");
		// The castle falls within the 0.1 s before the first state; the result popup comes 2.5 s later.
		Assert.Contains("Dcastle (active)", part[0]);
		string[] popup = part[1].Split("> wait ");
		Assert.Contains("no object result_popup_ctr(Clone)", popup[1]);
		Assert.Contains("result_popup_ctr(Clone) (active)", popup[2]);
		Assert.Contains("cleared planets: 1;", part[1]);
		Assert.Contains("mineral 800, gas 900", part[1]);
		Assert.Contains("[ads] interstitial shown", part[1]);
		Assert.Contains("MineralPoint (active) text \"500\"", part[1]);
		Assert.Contains("GasPoint (active) text \"250\"", part[1]);
		Assert.Contains("mineral 1500, gas 1250", part[2]);
		Assert.Contains("[scene] SearchScene", part[2]);
		string save = File.ReadAllText(phone.Prefs);
		Assert.Contains("P1_Clear=1", save);
		Assert.Contains("killsu=3", save);
	}

	[Fact]
	public void CastleTakesAttackerTankDamageAndLastPlanetsAreCleared()
	{
		using Phone phone = new Phone();
		// 12 + 10 iron offence levels x 0.07 = 12.7 off 200 (the attackers' 12 - 0.7 would leave 189).
		string tank = Battle(phone, 1, "Tank=1 Population=2 IronUnit_Opence_Upgrade=10 IronUnit_Depence_Upgrade=10",
			"press TouchManager OnTankDeckSelect\ntouch 1042 506\npress TouchManager OnStartBattle\nwait 3\nscreen");
		Assert.Contains("width:187, height:10) EnergyGreenTexture", tank);
		// Four ninjas beside the castle bring it down on planets 13 and 14 (defenders placed at random).
		phone.Preset["UnityEngine.Random.rng"] = new System.Random(1);
		const string ninjas = "press TouchManager OnNinjaDeckSelect\ntouch 636 538\ntouch 624 473\ntouch 647 598\ntouch 671 506\npress TouchManager OnStartBattle\nwait 6\nstate\nshow noti_popup_ctr(Clone)";
		Assert.Contains(" 12 13; entering 13", Battle(phone, 13, "Ninja=4 Population=8", ninjas));
		string last = Battle(phone, 14, "Ninja=4 Population=8", ninjas + "\npress noti_popup_ctr(Clone) OnCloseButton\nwait 0.1");
		Assert.Contains(" 13 14; entering 14", last);
		Assert.Contains("text \"Victory. All Mission Completed.\nFederal district is peaceful again\"", last);
		Assert.Contains("[scene] MenuScene", last);
	}

	[Fact]
	public void DefeatSavesAndLeadsBackToMap()
	{
		using Phone phone = new Phone();
		string output = Battle(phone, 1, "Marine=1 Population=1 Mineral=1000", "press TouchManager OnMarinDeckSelect\ntouch 1042 506\n" +
			"press TouchManager OnStartBattle\nwait 11\nshow noti_popup_ctr(Clone)\npress noti_popup_ctr(Clone) OnCloseButton\nwait 0.1");
		Assert.Contains("text \"Defeat!\nLost 200M and 100G for loot\"", output);
		Assert.Contains("[scene] SearchScene", output);
		Assert.Contains("Marine=0", File.ReadAllText(phone.Prefs));
	}

	[Fact]
	public void MinesShowAtStartAndBlowUpUnderIronUnits()
	{
		using Phone phone = new Phone();
		phone.Preset["UnityEngine.Random.rng"] = new Middle();
		// A marine where the mines fall: they show when the battle starts and leave it be.
		string[] marine = Battle(phone, 3, "Marine=1 Population=1", "press TouchManager OnMarinDeckSelect\ntouch 816 377\nwait 2\n" +
			"show DMine(Clone)\npress TouchManager OnStartBattle\nshow DMine(Clone)\nshow InvadeTxt").Split("OnStartBattle");
		Assert.Matches(@"DMine\(Clone\) \(active\) colour \S+ \S+ \S+ \S+ hidden at \(7\d\.\d\d, 23\.50, ", marine[0]);
		Assert.Matches(@"DMine\(Clone\) \(active\) colour \S+ \S+ \S+ \S+ at", marine[1]);
		Assert.Contains("\"Input Population  1\"", marine[1]);
		// A goliath there sets them off, and the blast takes the marine beside it too.
		string goliath = Battle(phone, 3, "Marine=1 Goliath=1 Population=3", "press TouchManager OnGoliathDeckSelect\ntouch 816 377\n" +
			"press TouchManager OnMarinDeckSelect\ntouch 916 377\nwait 2\npress TouchManager OnStartBattle\nshow InvadeTxt\nwait 1.1\nshow OGoliat(Clone)");
		Assert.Contains("\"Input Population  0\"", goliath);
		Assert.Contains("no object OGoliat(Clone)", goliath);
	}

	[Fact]
	public void EnemyGhostsLockDownAndNukeIronUnits()
	{
		using Phone phone = new Phone();
		phone.Preset["UnityEngine.Random.rng"] = new System.Random(3);
		// Tanks, a goliath and marines at the back of the front island, in reach of planet 10's ghosts;
		// with these random numbers the ghosts' first picks are a nuke and a lock-down.
		string output = Battle(phone, 10, "Marine=2 Goliath=1 Tank=2 Population=8", "press TouchManager OnTankDeckSelect\ntouch 1740 887\ntouch 1805 887\n" +
			"press TouchManager OnGoliathDeckSelect\ntouch 1709 945\npress TouchManager OnMarinDeckSelect\ntouch 1771 945\ntouch 1852 916\n" +
			"press TouchManager OnStartBattle\nwait 5.5\nshow OGoliat(Clone)\nshow Nuclear(Clone)");
		Assert.Contains("  LockDownCircle (active)", output);
		Assert.Contains("Nuclear(Clone) (active)", output);
	}

	[Fact]
	public void EnemyTemplersStormAndMarinesBoost()
	{
		using Phone phone = new Phone();
		phone.Preset["UnityEngine.Random.rng"] = new System.Random(1);
		string output = Battle(phone, 6, "Marine=3 Population=3", "press TouchManager OnMarinDeckSelect\ntouch 1740 887\ntouch 1805 887\ntouch 1771 945\n" +
			"press TouchManager OnStartBattle\nwait 5\nshow DMarine(Clone)\nwait 5\nshow CyonicStorm(Clone)");
		Assert.Contains("  aThunderObj (active)", output);
		Assert.Contains("CyonicStorm(Clone) (active)", output);
		Assert.Equal(true, phone.Value("GameVar", "DSTEAMPEC"));
	}

	[Fact]
	public void BoostEndsWithItsBattleAndGhostBulletsFollowLivingDefence()
	{
		using Phone phone = new Phone();
		// Enemy marines boost on planet 3; back on the map, planet 1 starts without that boost.
		const string marine = "press TouchManager OnMarinDeckSelect\ntouch 1042 506\npress TouchManager OnStartBattle\nwait 4\n";
		string output = Battle(phone, 3, "Marine=2 Population=2 LiveUnit_Depence_Upgrade=5", marine + "show DMarine(Clone)\n" +
			"key escape\nanswer ApplicationQuit 1\nwait 0.1\nload SearchScene\ntap planet01\nwait 1.4\n" + marine + "show DMarine(Clone)");
		string[] part = output.Split("> tap planet01");
		Assert.Contains("  aThunderObj (active)", part[0]);
		Assert.Contains("[scene] MenuScene", part[0]);
		Assert.Contains("  aThunderObj (inactive)", part[1]);
		Assert.Equal(false, phone.Value("GameVar", "DSTEAMPEC"));
		Assert.Equal(0.8f - 5 * 0.07f, (float)phone.Value("GameVar", "OffenceUnitDamagedByDefenceGhostBullet"), 4);
		Battle(phone, 8, "LiveUnit_Depence_Upgrade=5 IronUnit_Depence_Upgrade=9", "");
		Assert.Equal(1.01f - 5 * 0.07f, (float)phone.Value("GameVar", "OffenceUnitDamagedByDefenceGhostBullet"), 4);
	}

	[Fact]
	public void BackKeyAsksToQuitThenSavesAndLoadsMenu()
	{
		using Phone phone = new Phone();
		string output = Battle(phone, 1, "Mineral=1234", "key escape\nanswer ApplicationQuit 1\nwait 0.1");
		Assert.Contains("[phone] quitApplication", output);
		Assert.Contains("[scene] MenuScene", output);
		Assert.Contains("P14_Clear=0", File.ReadAllText(phone.Prefs));
	}

	[Fact]
	public void InterstitialShowsAfterTheBattleUnlessAdsAreRemoved()
	{
		using Phone phone = new Phone();
		phone.Preset["UnityEngine.Random.rng"] = new Middle();
		// A goliath on the mines loses at once.
		const string lose = "press TouchManager OnGoliathDeckSelect\ntouch 816 377\nwait 2\npress TouchManager OnStartBattle\nwait 4";
		Assert.Contains("[ads] interstitial shown", Battle(phone, 3, "Goliath=1 Population=2", lose));
		// The defeat has saved the placed goliath as spent, with its notice still open.
		Assert.Contains("Goliath=0", File.ReadAllText(phone.Prefs));
		Assert.DoesNotContain("[ads] interstitial shown", Battle(phone, 3, "Goliath=1 Population=2 ads_hide=1", lose));
	}

	[Fact]
	public void CameraPansWithinBoundsAndPinchZooms()
	{
		using Phone phone = new Phone();
		string output = Battle(phone, 1, "", "drag 100 0\nshow Main Camera\ndrag 0 -2000\ndrag -3000 0\nshow Main Camera\n" +
			"pinch 400\ndrag 100 0\nshow Main Camera\npinch -180");
		Assert.Contains("Main Camera (active) tag MainCamera at (71.00, 79.19, -55.00)", output);
		Assert.Contains("Main Camera (active) tag MainCamera at (161.00, 79.19, -10.00)", output);
		Assert.Contains("Main Camera (active) tag MainCamera at (155.60, 79.19, -10.00) field of view 15\n", output);
		Assert.Equal(50f, phone.Value("GameVar", "ZoomValue"));
	}
}
