/*
 * Drives the planet map and bridge scenes through Phone. Each test writes a PlayerPrefs save,
 * types commands starting from the title scene, and checks the printed lines and the saved file. A
 * Phone's prefs file outlives its runs, so a later Run sees what an earlier one saved. Seeded
 * fixes RANDOMSEED for one run so that the opponent search time repeats.
 */
using System;
using System.IO;
using Xunit;

public class MapTests
{
	// The title loads the save; the map and the bridge are then played directly.
	const string Map = "load SearchScene\n", Bridge = "load BridgeScene\n";

	/// <summary>
	/// Sets RANDOMSEED to the seed's decimal text for one run only; the finally clears it even when
	/// Run throws, so later tests run unseeded.
	/// </summary>
	static string Seeded(Phone phone, int seed, string commands)
	{
		Environment.SetEnvironmentVariable("RANDOMSEED", seed.ToString());
		try { return phone.Run(commands, "TitleScene"); }
		finally { Environment.SetEnvironmentVariable("RANDOMSEED", null); }
	}

	[Fact]
	public void TapEntersFirstUnclearedPlanet()
	{
		using Phone phone = new Phone();
		File.WriteAllText(phone.Prefs, "P1_Clear=1\nP2_Clear=1\n");
		// The state printed right after the tap already shows the entry fee taken: a fresh save's
		// 15000 mineral and 8000 gas, less 200 and 100, gives 14800 and 7900.
		string output = phone.Run(Map + "tap planet03\nstate\nwait 1.07\nscreen\nwait 0.04\nscreen\nwait 0.2\nstate", "TitleScene");
		Assert.Contains("[effect] Toon Smoke 04 PS plays", output);
		Assert.Contains("mineral 14800, gas 7900", output);
		Assert.Contains("entering 3;", output);
		Assert.True(output.IndexOf("\"entering  30%\"") > 0 && output.IndexOf("\"entering  30%\"") < output.IndexOf("\"entering  60%\""));
		Assert.Contains("[scene] example1", output);
		// A fresh run reads the fee back from the prefs file, so it was saved and not only held in
		// memory.
		Assert.Contains("mineral 14800, gas 7900", phone.Run("state", "TitleScene"));
	}

	[Fact]
	public void PlanetsInTurnFeeAndOneChargePerEntry()
	{
		using Phone phone = new Phone();
		File.WriteAllText(phone.Prefs, "P1_Clear=1\nMineral=150\n");
		// Planet 3 is refused because planet 2 is uncleared; planet 2 is then refused because 150
		// mineral is under the 200 fee.
		string poor = phone.Run(Map + "tap planet03\nshow noti_popup_ctr(Clone)\npress noti_popup_ctr(Clone) OnCloseButton\nwait 0.6\ntap planet02\nshow noti_popup_ctr(Clone)\nstate", "TitleScene");
		Assert.Contains("text \"attack planet in turn!\"", poor);
		Assert.Contains("text \"If Don't have 200M 100G for loot,\nyou can't enter\"", poor);
		Assert.Contains("mineral 150, gas 8000", poor);
		Assert.DoesNotContain("[scene] example1", poor);

		// A cleared planet is entered again; further taps while it loads neither charge nor switch.
		File.AppendAllText(phone.Prefs, "Mineral=15000\n");
		// Mineral=15000 follows Mineral=150 in the file; the 14800 result shows the later line is
		// used, less one 200 fee.
		string rich = phone.Run(Map + "tap planet01\ntap planet02\ntap planet01\nwait 1.5\nstate", "TitleScene");
		Assert.Contains("[scene] example1", rich);
		Assert.Contains("mineral 14800, gas 7900", rich);
		Assert.Contains("entering 1;", rich);
	}

	[Fact]
	public void MapShowsMarkersHintBannerAndPans()
	{
		using Phone phone = new Phone();
		File.WriteAllText(phone.Prefs, "P1_Clear=1\nP12_Clear=1\n");
		string first = phone.Run(Map + "show D_01\nshow D_02\nshow D_12\nshow aHand\ndrag -1000 0\nshow Main Camera\ndrag -8000 0\nshow Main Camera\ndrag 9000 0\nshow Main Camera\npress SearchManager OnBackMenu", "TitleScene");
		Assert.Contains("[ads] banner shown", first);
		Assert.Contains("D_01 (active)", first);
		Assert.Contains("D_02 (inactive)", first);
		Assert.Contains("D_12 (active)", first);
		Assert.Contains("aHand (active)", first);
		Assert.Contains("Main Camera (active) tag MainCamera at (6.30, 1.00, -10.00)", first);
		Assert.Contains("at (19.42, 1.00, -10.00)", first);
		// Searched only after the +9000 drag, so the two earlier camera positions cannot satisfy
		// it.
		Assert.Contains("at (0.00, 1.00, -10.00)", first.Substring(first.IndexOf("drag 9000")));
		Assert.Contains("[ads] banner hidden\n[ads] banner destroyed", first.Replace("\r", ""));

		// With ads_hide set, the hand stays hidden and no ad line is printed at all.
		File.AppendAllText(phone.Prefs, "ads_hide=1\n");
		string again = phone.Run(Map + "show aHand", "TitleScene");
		Assert.Contains("aHand (inactive)", again);
		Assert.DoesNotContain("[ads]", again);
	}

	[Fact]
	public void TutorialMenuLoadsTutorialOnce()
	{
		using Phone phone = new Phone();
		File.WriteAllText(phone.Prefs, "Tutorial02=1\n");
		// Answer 1 picks the stage already marked done by Tutorial02=1 and only toasts; answer 3
		// loads the tutorial as entering 18 and takes no fee, so 15000 is saved.
		string output = phone.Run(Map + "press SearchManager OnTutorial\nanswer showMenuDialogResult_Tutorial 1\nanswer showMenuDialogResult_Tutorial 3\nwait 0.1\nstate", "TitleScene");
		Assert.Contains("[phone] showMenuDialog_Tutorial Tutorial", output);
		Assert.Contains("[phone] showToast already completed the tutorial", output);
		Assert.Contains("[phone] showToast Loading Tutorial. wait..", output);
		Assert.Contains("[scene] example1", output);
		Assert.Contains("entering 18;", output);
		Assert.Contains("Mineral=15000", File.ReadAllText(phone.Prefs));
	}

	[Fact]
	public void BackSavesAndGoesToMenu()
	{
		using Phone phone = new Phone();
		string map = phone.Run(Map + "press SearchManager OnBackMenu\nwait 0.6\nload SearchScene\nkey escape\nwait 0.6", "TitleScene");
		// Both the back button and the escape key lead to the menu; the split leaves one more
		// piece than there are matches.
		Assert.Equal(2, map.Split("[scene] MenuScene").Length - 1);
		Assert.Contains("Mineral=15000", File.ReadAllText(phone.Prefs));

		File.Delete(phone.Prefs);
		// With the prefs deleted, escape on the bridge still writes a save holding the starting
		// 15000.
		Assert.Contains("[scene] MenuScene", phone.Run(Bridge + "key escape\nwait 0.1", "TitleScene"));
		Assert.Contains("Mineral=15000", File.ReadAllText(phone.Prefs));
	}

	[Fact]
	public void OpponentSearchBlinksThenStartsBattle()
	{
		using Phone phone = new Phone();
		// Random seed 14: the search takes about 4 s.
		string output = Seeded(phone, 14, Map + "tap planet01\n" + Bridge + "activate search_popup_ctr\nshow txt\nwait 0.7\nshow txt\nwait 3\nstate\nwait 1.5\nstate");
		Assert.Contains("txt (active) text \"\" colour RGBA(1.000, 1.000, 1.000, 1.000) at", output);
		Assert.Contains("txt (active) text \"\" colour RGBA(1.000, 1.000, 1.000, 1.000) hidden at", output);
		Assert.Contains("scene BridgeScene", output);
		Assert.Contains("entering 1;", output);
		Assert.Contains("[scene] example1", output);
		// Both values appear: 1 from the planet tap and 0 for the battle the search starts; the
		// file keeps the single 200 fee.
		Assert.Contains("entering 0;", output);
		Assert.Contains("Mineral=14800", File.ReadAllText(phone.Prefs));
		// On a new save, the search has saved before the battle loads.
		File.Delete(phone.Prefs);
		Assert.DoesNotContain("[scene] example1", Seeded(phone, 14, Bridge + "activate search_popup_ctr\nwait 4.2"));
		Assert.Contains("Mineral=15000", File.ReadAllText(phone.Prefs));
	}

	[Fact]
	public void OpponentSearchGivesUpAt20SecondsOrIsCancelled()
	{
		using Phone phone = new Phone();
		// Random seed 10: the first search would take about 21 s.
		string output = Seeded(phone, 10, Bridge + "activate search_popup_ctr\nwait 19.9\nshow search_popup_ctr\nwait 0.1\nshow search_popup_ctr\nshow noti_popup_ctr(Clone)\nactivate search_popup_ctr\npress search_popup_ctr OnCloseButton\nwait 25\nshow search_popup_ctr\nstate");
		// Splitting at the 0.1 s wait separates the popup's state at 19.9 s from its state after
		// the 20 s give-up.
		string[] parts = output.Split("> wait 0.1");
		Assert.Contains("search_popup_ctr (active)", parts[0]);
		Assert.Contains("search_popup_ctr (inactive)", parts[1]);
		Assert.Contains("text \"Fail Searching.\nTry again\"", parts[1]);
		// After being reopened and closed, the popup stays shut through 25 s and no battle starts.
		Assert.Contains("search_popup_ctr (inactive)", output.Substring(output.IndexOf("> wait 25")));
		Assert.DoesNotContain("[scene] example1", output);
		Assert.Contains("scene BridgeScene", output);
	}
}
