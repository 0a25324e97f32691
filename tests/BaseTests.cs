using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The base (MenuScene): gathering, boosters, counters, restoring buildings, Back key, story, camera, unit info.
public class BaseTests
{
	/// <summary>Plays the base on a save holding these PlayerPrefs lines (none: a new game).</summary>
	internal static string Base(Phone phone, string commands, string save = null)
	{
		if (save != null) File.WriteAllText(phone.Prefs, save);
		return phone.Run(commands, "MenuScene");
	}

	/// <summary>The amounts of one resource ("mineral", "gas", "thunder") in each `state` printed.</summary>
	internal static int[] Amounts(string output, string what)
	{
		return Regex.Matches(output, @"\b" + what + @" (\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
	}

	[Fact]
	public void TapMineralGathersWithFloatingText()
	{
		using Phone phone = new Phone();
		string output = Base(phone, "state\ntap Mineral\nshow GetMTextObj(Clone)\nstate\nwait 1\nshow GetMTextObj(Clone)\nwait 0.7\nshow GetMTextObj(Clone)\ndrag 10 0 Mineral\nstate");
		int[] m = Amounts(output, "mineral");
		float[] y = Regex.Matches(output, @"GetMTextObj\(Clone\) .* at \(.*, (.*), .*\)").Select(t => float.Parse(t.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		Assert.Equal(0.5f, y[1] - y[0], 0.01f);
		Assert.InRange(m[1] - m[0], 1, 3);
		Assert.Contains("GetMTextObj(Clone) (active) text \"+" + (m[1] - m[0]) + "\"", output);
		Assert.Contains("[player] no object GetMTextObj(Clone)", output);
		Assert.Equal(m[1], m[2]);
		Assert.DoesNotContain("Exception", output);

		// The gold mineral (bought through the phone's choice dialog) gives 2 to 4.
		output = Base(phone, "answer showChoiceDialogResult 1\nstate\ntap Mineral01\nstate");
		m = Amounts(output, "mineral");
		Assert.Contains("mineral sort 2", output);
		Assert.InRange(m[1] - m[0], 2, 4);
	}

	[Fact]
	public void GasNeedsFinishedRefinery()
	{
		using Phone phone = new Phone();
		string output = Base(phone, "answer showMenuDialogResult 3\ntap Gas\nwait 10.1\nstate\ntap Gas\nshow GetGTextObj(Clone)\nstate");
		Assert.Contains("[phone] showToast wait for buiding..", output);
		int[] g = Amounts(output, "gas");
		Assert.Equal(8000, g[0]);
		Assert.Equal(8001, g[1]);
		Assert.Contains("GetGTextObj(Clone) (active) text \"+1\"", output);
	}

	[Fact]
	public void BoostersCollectOverSeconds()
	{
		using Phone phone = new Phone();
		string taps = string.Concat(Enumerable.Repeat("tap Mineral\n", 45)), output;
		// Random numbers fixed (the booster shows after some ten taps).
		System.Environment.SetEnvironmentVariable("RANDOMSEED", "3");
		try { output = Base(phone, "show Booster\n" + taps + "show Booster\nstate\ntap Booster\nshow Booster\nwait 3\nstate\nwait 2.5\nstate\nwait 1\nstate\nactivate BoosterGas\ntap BoosterGas\nwait 5.1\nstate"); }
		finally { System.Environment.SetEnvironmentVariable("RANDOMSEED", null); }
		Assert.Equal(2, Regex.Matches(output, @"Booster \(inactive\)").Count);
		Assert.Contains("Booster (active)", output);
		int[] m = Amounts(output, "mineral"), g = Amounts(output, "gas");
		// Whole frames of 1/30 s: a 0.05 s wait takes two, so the 80 collections take 5.3 s here.
		Assert.True(m[1] > m[0] && m[2] > m[1]);
		Assert.InRange(m[2] - m[0], 80, 240);
		Assert.Equal(m[2], m[3]);
		Assert.Equal(50, g[4] - g[3]);
	}

	[Fact]
	public void CountersShowGameValues()
	{
		using Phone phone = new Phone();
		string output = Base(phone, "show ThunderTxt\nshow GasTxt\nshow PopulNumTxt\nshow PopulTotalNumTxt\nshow LiveOpenceNumTxt\nshow LiveDepenceNumTxt\nshow IronOpenceNumTxt\nshow IronDepenceNumTxt\nshow NuclearNumTxt\nshow LockNumTxt\nshow StormNumTxt\nshow Marin_Pupul_Num\nshow Ninja_Pupul_Num\nshow Ghost_Pupul_Num\nshow Templer_Pupul_Num\nshow Goliath_Pupul_Num\nshow Tank_Pupul_Num\ntap Mineral\nstate\nshow MineralTxt",
			"first_install=1\nThunder=11\nGas=13\nPopulation=14\nTotalPupul=15\nLiveUnit_Opence_Upgrade=1\nLiveUnit_Depence_Upgrade=2\nIronUnit_Opence_Upgrade=3\nIronUnit_Depence_Upgrade=4\nNuclear_Amount=5\nLock_Amount=6\nStorm_Amount=7\nMarine=8\nNinja=9\nGhost=10\nTempler=16\nGoliath=17\nTank=18\n");
		string[] names = { "ThunderTxt", "GasTxt", "PopulNumTxt", "PopulTotalNumTxt", "LiveOpenceNumTxt", "LiveDepenceNumTxt", "IronOpenceNumTxt", "IronDepenceNumTxt", "NuclearNumTxt", "LockNumTxt", "StormNumTxt", "Marin_Pupul_Num", "Ninja_Pupul_Num", "Ghost_Pupul_Num", "Templer_Pupul_Num", "Goliath_Pupul_Num", "Tank_Pupul_Num" };
		int[] values = { 11, 13, 14, 15, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 16, 17, 18 };
		for (int i = 0; i < names.Length; i++) Assert.Contains(names[i] + " (active) text \"" + values[i] + "\"", output);
		Assert.Contains("MineralTxt (active) text \"" + Amounts(output, "mineral")[0] + "\"", output);
	}

	[Fact]
	public void RestartRestoresBuildingsAndJobs()
	{
		using Phone phone = new Phone();
		string before = Base(phone, "answer showMenuDialogResult 3\nhold Speedbtn 3\nanswer showMenuDialogResult 1\nanswer showMenuDialogResult 0\nwait 2\nshow barrack01\nshow Supply01\npress MenuManager OnBattleButton");
		string barrack = Regex.Match(before, "construction \\d+%").Value, supply = Regex.Match(before, "building \\d+%").Value;
		string after = Base(phone, "show Gas\nshow barrack01\nshow Supply01");
		Assert.Contains("Gas (active) tag gas colour RGBA(1.000, 1.000, 1.000, 1.000)", after);
		Assert.Contains("BuildGage (active) text \"\"", after);
		// Mend: a building still under construction is dimmed again.
		Assert.Contains("barrack01 (active) colour RGBA(1.000, 1.000, 1.000, 0.500) at (-8.80, 2.50, 0.00)\n  BuildGage (active) text \"" + barrack + "\"", after);
		Assert.Contains("Supply01 (active) colour RGBA(1.000, 1.000, 1.000, 0.500) at (-8.80, 0.00, 0.00)\n  BuildGage (active) text \"" + supply + "\"", after);
	}

	[Fact]
	public void BackKeySavesAndOpensExitPopup()
	{
		using Phone phone = new Phone();
		// The key held for half a second opens one popup.
		string output = Base(phone, "answer showMenuDialogResult 0\ntap Mineral\nstate\nkey escape 0.5\nwait 0.1\nshow exit_popup_ctr(Clone)\npress info_popup OnNormalPopup marin\nshow info_popup\npress exit_popup_ctr(Clone) OnCloseButton\nshow exit_popup_ctr(Clone)\nwait 0.5\nshow exit_popup_ctr(Clone)\npress info_popup OnNormalPopup marin\nshow info_popup");
		Assert.Contains("exit_popup_ctr(Clone) (active)", output);
		Assert.Contains("info_popup (active) at (0.00, 2.23, -5.00)\n  normal (inactive)", output);
		Assert.Contains("exit_popup_ctr(Clone) (inactive)", output);
		Assert.Contains("[player] no object exit_popup_ctr(Clone)", output);
		Assert.Contains("info_popup (active) at (0.00, 2.23, -5.00)\n  normal (active)", output);
		int mineral = Amounts(output, "mineral")[0];
		// The construction is saved too (only SaveConstruction fills the supply's gauge text).
		Assert.Contains("Supply_Text0=building", File.ReadAllText(phone.Prefs));

		output = Base(phone, "state\nkey escape\nwait 0.1\npress exit_popup_ctr(Clone) OnGameOverQuit\nstate");
		Assert.Equal(new[] { mineral }, Amounts(output, "mineral"));
		Assert.EndsWith("[quit]", output.Trim());
	}

	[Fact]
	public void FirstStartShowsStoryAndTourOnce()
	{
		using Phone phone = new Phone();
		string next = string.Concat(Enumerable.Repeat("press tutorial_obj(Clone) OnNextButton\n", 8));
		string tour = "press tutorial_obj(Clone) OnDiscriptNextButton\n";
		string output = Base(phone, "press tutorial_obj(Clone) OnNextButton\nshow story_txt\n" + next.Substring(next.Length / 8) + "show tutorial_obj(Clone)\n" + tour + "show tutorial_obj(Clone)\n" + string.Concat(Enumerable.Repeat(tour, 11)) + "show tutorial_obj(Clone)");
		Assert.Contains("story_txt (active) text \"All you guys who finished training..", output);
		Assert.Contains("story (inactive)", output);
		Assert.Contains("tour (active)", output);
		Assert.Contains("tour_txt (active) text \"this is mineral.", output);
		Assert.Contains("hand02 (active)", output);
		Assert.Contains("[player] no object tutorial_obj(Clone)", output);
		Assert.Contains("[player] no object tutorial_obj(Clone)", Base(phone, "show tutorial_obj(Clone)"));
	}

	[Fact]
	public void DragPansCameraWithinBounds()
	{
		using Phone phone = new Phone();
		string output = Base(phone, "drag 300 0 Mineral\nshow Main Camera\ndrag -300 0\nshow Main Camera\ndrag -3000 -3000\nshow Main Camera\ndrag 3000 3000\nshow Main Camera");
		string[] at = Regex.Matches(output, @"Main Camera \(active\) tag MainCamera at (\(.*\))").Select(m => m.Groups[1].Value).ToArray();
		Assert.Equal(new[] { "(0.00, 2.23, -9.97)", "(1.89, 2.10, -9.97)", "(4.70, 2.10, -9.97)", "(-0.65, 0.10, -9.97)" }, at);
	}

	[Fact]
	public void LeavingSavesAndLoadsScenes()
	{
		using Phone phone = new Phone();
		string output = Base(phone, "tap Mineral\nstate\npress MenuManager OnBattleButton\nwait 0.3\nscreen\nwait 0.5");
		Assert.Contains("Mineral=" + Amounts(output, "mineral")[0], File.ReadAllText(phone.Prefs));
		Assert.True(output.IndexOf("[scene] BridgeScene") > output.IndexOf("> wait 0.5"));
		Assert.Contains("texture (x:0, y:0, width:1920, height:1080) white", output);
		output = Base(phone, "tap Mineral\nstate\npress MenuManager OnStoreButton\nwait 0.1");
		Assert.Contains("[scene] StoreScene", output);
		Assert.Contains("Mineral=" + Amounts(output, "mineral")[0], File.ReadAllText(phone.Prefs));
		output = Base(phone, "tap Mineral\nstate\npress MenuManager OnBuyElf\nwait 0.1");
		Assert.Contains("[scene] StoreScene", output);
		Assert.Contains("Mineral=" + Amounts(output, "mineral")[0], File.ReadAllText(phone.Prefs));
	}

	[Fact]
	public void UnitInfoShowsCurrentUpgrades()
	{
		using Phone phone = new Phone();
		string[] units = { "marin", "ninja", "ghost", "templer", "goliath", "tank" };
		string output = Base(phone, string.Concat(units.Select(u => "press info_popup OnNormalPopup " + u + "\nshow content\npress info_popup OnCloseButton\nwait 0.2\n")) + "press info_popup OnNormalPopup marin\npress info_popup OnNormalPopup tank\nshow content",
			"first_install=1\nLiveUnit_Opence_Upgrade=2\nIronUnit_Opence_Upgrade=1\nLiveUnit_Depence_Upgrade=3\n");
		// Mend: Power counts the upgrades the player owns.
		foreach (string power in new[] { "*Marin(Living)*", "Power : 1.84 HP : 40\noffense up : 2\ndefense up : 3", "Power : 25.14 HP : 33", "Power : 0.94 HP : 25", "*Wizard(Living)*", "Power : 2.07 HP : 130", "Power : 12.07 HP : 100\noffense up : 1" })
			Assert.Contains(power, output);
		Assert.Contains("*Marin(Living)*", output.Substring(output.LastIndexOf("> show content")));
	}
}
