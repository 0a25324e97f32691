/*
 * Plays battles through Phone to check unit skills, the once-per-battle elf bomb, the skill
 * tutorials and the random-opponent battle. Battle writes the save, puts a seeded random source
 * into Phone.Preset, enters by one of three paths, then appends the test's commands. Tutorial
 * builds on Battle with a deck choice, a placement and the battle start. Assertions read the
 * printed lines, usually split at echoed commands such as "> state", and GameVar statics read back
 * through Phone.Value after the run. Distance and Castle pull unit positions and castle health-bar
 * widths out of the printed text.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class SkillTests
{
	// The skill buttons that TouchManager.OnGUI draws, as screen points: the left slot (stim pack,
	// space warp, storm), the ghost's nuclear slot and the ghost menu's close button.
	const string Left = "touch 360 170", Nuclear = "touch 670 170", GhostClose = "touch 905 245";

	// A saved game (PlayerPrefs lines, the planets before N cleared; null keeps the last save) enters a
	// battle: planet N from the map, a skill tutorial (15 .. 18) from the map's tutorial menu, or the
	// random opponent (0) from the bridge's search. The game's random numbers come from the seed.
	static string Battle(Phone phone, int planet, string save, int seed, params string[] commands)
	{
		// Prepends the clear flags of every earlier planet, but only for planets 1 to 14 and only
		// when a save is given: planet 3 with "Marine=1" becomes "P2_Clear=1 P1_Clear=1 Marine=1".
		for (int i = 1; i < planet && planet < 15 && save != null; i++) save = "P" + i + "_Clear=1 " + save;
		// Spaces become PlayerPrefs lines. An empty save writes an empty file, a fresh start,
		// while null leaves the file as the last run left it.
		if (save != null) File.WriteAllText(phone.Prefs, save.Replace(' ', '\n'));
		// A new Random is made per call, so every battle with the same seed draws the same
		// numbers; Phone applies the preset inside Run, before the commands.
		phone.Preset["UnityEngine.Random.rng"] = new Random(seed);
		// Planet 0 waits out the bridge search (21 s, past the 20 s give-up). Planets 15 to 18
		// answer the tutorial menu with 0 to 3. Any other planet taps its two-digit marker, e.g.
		// planet02.
		string enter = planet == 0 ? "load BridgeScene\nactivate search_popup_ctr\nwait 21"
			: planet >= 15 ? "load SearchScene\npress SearchManager OnTutorial\nanswer showMenuDialogResult_Tutorial " + (planet - 15) + "\nwait 0.1"
			: "load SearchScene\ntap planet" + planet.ToString("00") + "\nwait 1.4";
		return phone.Run(enter + "\n" + string.Join("\n", commands), "TitleScene");
	}

	// The skill tutorial of stage N entered, its unit placed and the battle started.
	static string Tutorial(Phone phone, int stage, string save, string deck, params string[] commands)
	{
		// Picks the deck by its TouchManager handler, places the unit by tapping the ready island
		// and starts the battle; the seed is always 1.
		string[] start = { "press TouchManager " + deck, "tap readyisland", "press TouchManager OnStartBattle" };
		return Battle(phone, stage, save, 1, start.Concat(commands).ToArray());
	}

	static float Distance(Match a, Match b)
	{
		// Straight-line distance over the three captured coordinates: (0, 0, 0) and (3, 4, 0) give
		// 5.
		float d = 0;
		for (int i = 1; i <= 3; i++) d += (float)Math.Pow(float.Parse(a.Groups[i].Value) - float.Parse(b.Groups[i].Value), 2);
		return (float)Math.Sqrt(d);
	}

	// The castle's health bar in each printed screen: only the marine shoots at it (1.7 a shot).
	static int[] Castle(string output)
	{
		// Yields one width per printed screen, in order, so the difference between two neighbours
		// is how far the bar shrank between those screens.
		return Regex.Matches(output, @"\(x:418, y:423, width:(\d+), height:10\) EnergyGreenTexture").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
	}

	[Fact]
	public void StimPackMakesMarinesRunAndFireFaster()
	{
		using Phone phone = new Phone();
		// Two screens one second apart after a 2.5 s wait, for Castle to compare.
		string[] fight = { "wait 2.5", "screen", "wait 1", "screen" };
		string output = Battle(phone, 1, "Marine=1 Population=1 SteamPec_Upgrade=1", 1, new[] {
			"press TouchManager OnMarinDeckSelect", "touch 1500 150", "press TouchManager OnStartBattle",
			"wait 0.5", "show OMarine(Clone)", "wait 1", "show OMarine(Clone)",
			"tap OMarine(Clone)", "screen", Left, "show OMarine(Clone)", "wait 1", "show OMarine(Clone)" }.Concat(fight).ToArray());
		// Four marine positions taken in pairs one second apart, the first pair before the stim
		// pack and the second after, so each distance is a speed per second.
		MatchCollection at = Regex.Matches(output, @"OMarine\(Clone\) \(active\) tag omarine0 at \((\S+), (\S+), (\S+)\)");
		Assert.Equal(4.5f, Distance(at[0], at[1]), 1);
		Assert.Equal(8.2f, Distance(at[2], at[3]), 1);
		string stim = output.Substring(output.IndexOf("> tap OMarine"));
		Assert.Contains("button (x:210, y:760, width:300, height:300) SteampecButton", stim);
		Assert.Contains("  SelectMark (active)", stim);
		Assert.Contains("  aThunderObj (active)", stim.Substring(stim.IndexOf("> wait 1")));
		Assert.True((bool)phone.Value("GameVar", "OSTEAMPEC"));
		int[] castle = Castle(output.Substring(output.IndexOf("> wait 2.5")));
		// Without the upgrade the slot holds an empty button that does nothing; the marine fires a
		// shot each 0.4 s of its clip, against 0.16 s with the stim pack.
		string plain = Battle(phone, 1, "Marine=1 Population=1", 1, new[] { "press TouchManager OnMarinDeckSelect", "touch 1500 150",
			"press TouchManager OnStartBattle", "tap OMarine(Clone)", "screen", Left, "wait 3" }.Concat(fight).ToArray());
		Assert.Contains("button (x:210, y:760, width:300, height:300) EmptyButton", plain);
		Assert.False((bool)phone.Value("GameVar", "OSTEAMPEC"));
		int[] slow = Castle(plain.Substring(plain.IndexOf("> wait 2.5")));
		// In one second the bar shrinks by 9 to 12 with the stim pack against 3 to 5 without, in
		// line with 0.16 s against 0.4 s between shots.
		Assert.InRange(castle[0] - castle[1], 9, 12);
		Assert.InRange(slow[0] - slow[1], 3, 5);
	}

	[Fact]
	public void SpaceWarpLocksAnIronUnitForThirteenSeconds()
	{
		using Phone phone = new Phone();
		// A ghost and a marine are placed with Lock_Amount=2. The first prompt is answered with a
		// marine, then with the tank after the choice is gone; the second prompt is answered with
		// the tank.
		string output = Battle(phone, 2, "Ghost=1 Marine=1 Lock_Amount=2 Population=3", 1,
			"press TouchManager OnghostDeckSelect", "touch 1100 300", "press TouchManager OnMarinDeckSelect", "touch 1300 300",
			"press TouchManager OnStartBattle", "tap OGhost(Clone)", "screen", Left, "show msg_obj(Clone)", "wait 1.3",
			"tap DMarine(Clone)", "show msg_obj(Clone)", "wait 0.6", "tap DTank(Clone)", "state",
			"tap OGhost(Clone)", Left, "tap DTank(Clone)", "state", "show OLockBullet01(Clone)", "tap OGhost(Clone)", "screen", GhostClose,
			"wait 1", "show DTank(Clone)", "wait 12", "show DTank(Clone)", "wait 1", "show DTank(Clone)");
		// Three parts: everything before the first state, up to the second, and the rest, which
		// holds the tank checks.
		string[] part = output.Split("> state");
		Assert.Contains("button (x:210, y:760, width:300, height:300) LockDownButton", part[0]);
		Assert.Contains("text \"Touch the target for using Space Warps!\"", part[0]);
		// A marine is no target: a message, and the choice is gone 0.6 s later (the tank tap spends nothing).
		Assert.Contains("text \"Only available iron units\"", part[0]);
		// Both failed attempts leave the count at 2; the real cast spends one.
		Assert.Contains("space warps 2", part[1]);
		Assert.Contains("space warps 1", part[2]);
		Assert.Contains("OLockBullet01(Clone) (active)", part[2]);
		// Both slots show the cool-down after the cast.
		Assert.Contains("button (x:210, y:760, width:300, height:300) CoolTimeButton\n  button (x:520, y:760, width:300, height:300) CoolTimeButton", part[2]);
		// The tank is shown 1, 13 and 14 s after the menu closes: the circle holds through 13 s
		// and is gone by 14 s.
		string[] tank = part[2].Split("> show DTank(Clone)");
		Assert.Contains("LockDownCircle (active)", tank[1]);
		Assert.Contains("LockDownCircle (active)", tank[2]);
		Assert.Contains("LockDownCircle (inactive)", tank[3]);
	}

	[Fact]
	public void NuclearBombFallsAndHurtsBothSides()
	{
		using Phone phone = new Phone();
		// A tank and a ghost are placed, and the first bomb, 3.5 s in, is aimed at a marine.
		string output = Battle(phone, 1, "Ghost=1 Tank=1 Nuclear_Amount=2 Population=4", 1,
			"press TouchManager OnTankDeckSelect", "touch 900 400", "press TouchManager OnghostDeckSelect", "touch 1150 250",
			"press TouchManager OnStartBattle", "wait 3.5", "tap OGhost(Clone)", "screen", Nuclear, "show msg_obj(Clone)",
			"tap DMarine(Clone)", "show Nuclear(Clone)", "state", "wait 3.5", "show DMarine(Clone)", "tap OGhost(Clone)", "screen",
			"wait 0.8", "screen", "wait 0.2", "screen", Nuclear, "tap OGhost(Clone)", "wait 3", "show OGhost(Clone)", "state");
		string[] part = output.Split("> state");
		Assert.Contains("button (x:520, y:760, width:300, height:300) NuclearButton", part[0]);
		Assert.Contains("text \"Touch the terrain for using nuclear!\"", part[0]);
		// The bomb shows right away, with a y starting at 49.9.
		Assert.Matches(@"Nuclear\(Clone\) \(active\) at \(\S+, 49\.9", part[0]);
		Assert.Contains("nuclear 1", part[1]);
		// All three marines stood within 9 of the blast; the ghost cools down for 4.5 s (cool-down
		// buttons 4.4 s after the bomb, gone at 4.6 s), then drops the second bomb on itself.
		Assert.Contains("no object DMarine(Clone)", part[1]);
		string[] cool = part[1].Split("> wait 0.2");
		// LastIndexOf picks the last screen before the split, the one taken 0.8 s after the
		// ghost's menu opened.
		Assert.Contains("CoolTimeButton", cool[0].Substring(cool[0].LastIndexOf("screen:")));
		Assert.Contains("NuclearButton", cool[1]);
		// The second bomb, dropped on the ghost, kills it.
		Assert.Contains("OGhost(Clone) (inactive)", cool[1]);
		Assert.Contains("nuclear 0", part[2]);
		// A ghost killed with its menu open takes the menu with it: a marine can be selected next.
		string gone = Battle(phone, 1, "Ghost=1 Marine=1 Nuclear_Amount=1 Population=3", 1,
			"press TouchManager OnghostDeckSelect", "touch 1150 250", "press TouchManager OnMarinDeckSelect", "touch 1785 506",
			"press TouchManager OnStartBattle", "wait 0.5", "tap OGhost(Clone)", Nuclear, "tap OGhost(Clone)", "tap OGhost(Clone)",
			"wait 4", "show OGhost(Clone)", "tap OMarine(Clone)", "screen");
		Assert.Contains("no object OGhost(Clone)", gone);
		// The last screen follows the marine tap, so its close button shows that the marine's menu
		// opened.
		Assert.Contains("MagicCloseButton", gone.Substring(gone.LastIndexOf("screen:")));
		Assert.DoesNotContain("[error]", gone);
	}

	[Fact]
	public void StormHurtsEnemyLivingUnitsNearby()
	{
		using Phone phone = new Phone();
		// A templar with one storm is placed and casts at the ninja.
		string output = Battle(phone, 2, "Templer=1 Storm_Amount=1 Population=2", 1,
			"press TouchManager OnTemplerDeckSelect", "touch 1300 300", "press TouchManager OnStartBattle",
			"tap OTempler(Clone)", "screen", Left, "show msg_obj(Clone)", "tap DNinja(Clone)", "show CyonicStorm(Clone)", "screen", "state");
		Assert.Contains("button (x:210, y:760, width:300, height:300) StormButton", output);
		Assert.Contains("text \"Touch the terrain for using storm!\"", output);
		Assert.Contains("CyonicStorm(Clone) (active)", output);
		// Only the final screen, taken after the storm, is read.
		string screen = output.Substring(output.LastIndexOf("screen:"));
		// Eight marines (40 - 28) and the ninja (33 - 28) were within 17; the tank takes no storm.
		Assert.Equal(8, Regex.Matches(screen, @"width:12, height:10\) EnergyRedTexture").Count);
		Assert.Contains("width:5, height:10) EnergyRedTexture", screen);
		Assert.DoesNotContain("width:100, height:10) EnergyBlankTexture", screen);
		// The single storm is spent.
		Assert.Contains("storm 0", screen);
	}

	[Fact]
	public void ElfLobsABombEachSecondOncePerBattle()
	{
		using Phone phone = new Phone();
		// With seed 5, the elf is called once, then called again in the same battle after 4.2 s.
		string output = Battle(phone, 1, "Marine=1 Population=1 Elf=2", 5,
			"press TouchManager OnMarinDeckSelect", "touch 1400 250", "press TouchManager OnStartBattle",
			"press TouchManager OnElfInWar", "state", "show OElf(Clone)", "wait 4.2", "show effectAttack(Clone)", "screen",
			"press TouchManager OnElfInWar", "show msg_obj(Clone)", "state");
		string[] part = output.Split("> state");
		// The first call spends one of the two elves.
		Assert.Contains("elf 1", part[1]);
		Assert.Contains("OElf(Clone) (active) at (94.70, 24.76, -18.84)", part[1]);
		// The first bomb fell among the three defending marines: each lost 12 of 40.
		Assert.Contains("effectAttack(Clone) (active) at (42.98, 24.79, -18.01)", part[1]);
		Assert.Equal(3, Regex.Matches(part[1], @"width:28, height:10\) EnergyGreenTexture").Count);
		// The second call only shows the message; part[2] still reports 1.
		Assert.Contains("text \"Use is possible once in one combat\"", part[1]);
		Assert.Contains("elf 1", part[2]);
		// The push follows the distance to the target: a tank far from the marines' line is not overshot.
		string tank = Battle(phone, 14, "Marine=1 Population=1 Elf=2", 1,
			"press TouchManager OnMarinDeckSelect", "touch 1400 250", "press TouchManager OnStartBattle",
			"press TouchManager OnElfInWar", "wait 1", "show DTank(Clone)", "wait 3.2", "show effectAttack(Clone)");
		// The x of the tank before the bomb and the x of the blast after it must lie within 15 of
		// each other.
		float aim = float.Parse(Regex.Match(tank, @"DTank\(Clone\) \(active\) tag dtank0 at \((\S+),").Groups[1].Value);
		float fell = float.Parse(Regex.Match(tank, @"effectAttack\(Clone\) \(active\) at \((\S+),").Groups[1].Value);
		Assert.InRange(fell, aim - 15, aim + 15);
	}

	[Fact]
	public void TappingAPlacedTankShowsItsSelectMark()
	{
		using Phone phone = new Phone();
		string output = Battle(phone, 1, "Tank=1 Population=2", 1, "press TouchManager OnTankDeckSelect", "tap readyisland",
			"press TouchManager OnStartBattle", "tap OTank(Clone)", "show OTank(Clone)", "screen", "wait 2", "show OTank(Clone)");
		string[] part = output.Split("> wait 2");
		Assert.Contains("OTank(Clone) (active) tag otank0", part[0]);
		Assert.Contains("  SelectMark (active)", part[0]);
		// Tanks get no skill buttons: no button appears in the screen after the tap.
		Assert.DoesNotContain("button", part[0]);
		// The select mark is gone 2 s later.
		Assert.Contains("  SelectMark (inactive)", part[1]);
	}

	[Fact]
	public void StimTutorialRunsItsLinesAndRewardsOnce()
	{
		using Phone phone = new Phone();
		// An empty save is a new game. The story text is shown 5 and 10 s in, then the marine is
		// placed and the stim pack used before the result.
		string output = Battle(phone, 15, "", 1, "show skill_tutorial_obj(Clone)",
			"wait 5", "show StoryTxt", "wait 5", "show StoryTxt", "press TouchManager OnMarinDeckSelect", "tap readyisland", "touch 1300 300",
			"state", "show InvadeTxt", "press TouchManager OnStartBattle", "tap OMarine(Clone)", Left, "wait 13", "show result_popup_ctr(Clone)",
			"wait 11.5", "show StoryTxt", "press result_popup_ctr(Clone) OnOkButton", "wait 0.1");
		// Parts: before the first story check, after 5 s, after 10 s, and the result through the
		// end.
		string[] part = output.Split("> show StoryTxt");
		Assert.Contains("[phone] showToast Loading Tutorial. wait..", part[0]);
		Assert.Contains("NextButton (inactive)", part[0]);
		Assert.Contains("text \"I teach you techniques of unit.", part[1]);
		Assert.Contains("text \"select my unit on right unit deck.", part[2]);
		// The marine comes without stock, one within the stage's limit of 1.
		Assert.Contains("units: marine 0", part[2]);
		Assert.Contains("entering 15", part[2]);
		Assert.Contains("text \"Input Population  1\"", part[2]);
		Assert.Contains("MineralPoint (active) text \"500\"", part[2]);
		Assert.Contains("GasPoint (active) text \"250\"", part[2]);
		Assert.Contains("text \"then please destroy the castle in front of you!!\"", part[3]);
		Assert.Contains("[scene] SearchScene", part[3]);
		// 15500, against the 15000 a new save holds.
		Assert.Equal(15500, phone.Value("GameVar", "Mineral"));
		Assert.True((bool)phone.Value("GameVar", "Tutorial01"));
		// Done once: the menu only tells so.
		string again = Battle(phone, 15, null, 1, "state");
		Assert.Contains("[phone] showToast already completed the tutorial", again);
		Assert.Contains("scene SearchScene", again);
	}

	[Fact]
	public void WarpNuclearAndStormTutorialsEndWithTheirSkill()
	{
		using Phone phone = new Phone();
		// Columns: stage, deck handler, unit, skill touch, target, and the GameVar flag set on
		// success.
		string[][] stage = {
			new[] { "16", "OnghostDeckSelect", "OGhost(Clone)", Left, "DTank(Clone)", "Tutorial02" },
			new[] { "17", "OnghostDeckSelect", "OGhost(Clone)", Nuclear, "DMarine(Clone)", "Tutorial03" },
			new[] { "18", "OnTemplerDeckSelect", "OTempler(Clone)", Left, "DMarine(Clone)", "Tutorial04" } };
		string save = "first_skill_tutorial=1";
		foreach (string[] s in stage)
		{
			string output = Tutorial(phone, int.Parse(s[0]), save, s[1], "show skill_tutorial_obj(Clone)",
				"tap " + s[2], s[3], "tap " + s[4], "wait 4", "state", "show result_popup_ctr(Clone)", "press result_popup_ctr(Clone) OnOkButton", "wait 0.1");
			// Later stages keep the previous run's save, so each starts with the earlier tutorials
			// done.
			save = null;
			// Only the first entry shows the tutorial text; no stage spends the player's spells.
			Assert.Contains("no object skill_tutorial_obj(Clone)", output);
			Assert.Contains("spells: storm 0, space warps 0, nuclear 0", output);
			Assert.Contains("result_popup_ctr(Clone) (active)", output);
			Assert.Contains("[scene] SearchScene", output);
			Assert.True((bool)phone.Value("GameVar", s[5]));
		}
	}

	[Fact]
	public void LosingAllUnitsFailsTheTutorial()
	{
		using Phone phone = new Phone();
		// Nothing is done after the battle starts, so the placed unit is left to be lost within
		// the 10 s wait.
		string output = Tutorial(phone, 17, "", "OnghostDeckSelect", "wait 10", "show noti_popup_ctr(Clone)", "press noti_popup_ctr(Clone) OnCloseButton", "wait 0.1");
		Assert.Contains("text \"튜토리얼 실패!\n아쉽네요 다시 도전하세요\"", output);
		Assert.Contains("[scene] SearchScene", output);
		// The failed stage does not set its flag.
		Assert.False((bool)phone.Value("GameVar", "Tutorial03"));
	}

	[Fact]
	public void RandomOpponentSynchronisesThenCountsDown()
	{
		using Phone phone = new Phone();
		// Two marines are in stock; the army and the ready countdown are checked before and after
		// the ready button.
		string output = Battle(phone, 0, "Marine=2 Population=2", 1, "wait 0.1", "show Dcastle", "show CtrInGame", "show DTank(Clone)",
			"press TouchManager OnMarinDeckSelect", "tap readyisland", "press CtrInGame OnReadyButton", "show DiscriptPvP", "tap readyisland", "state",
			"wait 4.5", "show DiscriptPvP", "wait 2", "show DTank(Clone)", "wait 4.5", "show ReadyNum", "wait 1.5", "show ReadyNum", "wait 1.5", "show ReadyNum",
			"wait 1.5", "show CtrInGame");
		string[] part = output.Split("> press CtrInGame OnReadyButton");
		// No castle; the army waits hidden, its population 22 or 23 (of 23), under a flag.
		Assert.Contains("Dcastle (inactive)", part[0]);
		Assert.Contains("ReadyButton (active)", part[0]);
		Assert.Contains("BattleButton (inactive)", part[0]);
		Assert.Matches("OtherNara \\(active\\) sprite [a-z]+ ", part[0]);
		Assert.Contains("DTank(Clone) (inactive) tag dtank0", part[0]);
		Assert.InRange((int)phone.Value("GameVar", "pvp_total_popul"), 22, 23);
		Assert.Contains("text \"Synchronization.. wait..\"", part[1]);
		Assert.Contains("text \"complete Synchronization\"", part[1]);
		// Once ready, no more units are placed.
		Assert.Contains("units: marine 1", part[1]);
		Assert.Contains("DTank(Clone) (active) tag dtank0", part[1]);
		// ReadyNum is shown in 1.5 s steps, and each piece holds one sprite of the countdown 3, 2,
		// 1.
		string[] count = part[1].Split("> show ReadyNum");
		Assert.Contains("num_img (active) sprite 3", count[1]);
		Assert.Contains("num_img (active) sprite 2", count[2]);
		Assert.Contains("num_img (active) sprite 1", count[3]);
		string end = count[3].Substring(count[3].IndexOf("> show CtrInGame"));
		Assert.Contains("ReadyNum (inactive)", end);
		Assert.Contains("CtrNara (inactive)", end);
		// BATTE_START, read after the run, is set once the countdown ends.
		Assert.True((bool)phone.Value("GameVar", "BATTE_START"));
	}

	[Fact]
	public void BeatingTheRandomOpponentPaysAndCountsTheVictory()
	{
		using Phone phone = new Phone();
		// Eleven tanks at eleven points and one marine fill population 23; 37 s is waited for the
		// battle to end.
		string[] place = { "press TouchManager OnTankDeckSelect", "touch 700 500", "touch 900 500", "touch 1100 500", "touch 1300 500", "touch 1500 500",
			"touch 700 250", "touch 900 250", "touch 1100 250", "touch 1300 250", "touch 1500 250", "touch 1100 100",
			"press TouchManager OnMarinDeckSelect", "touch 1300 100", "press CtrInGame OnReadyButton", "wait 37", "state", "show noti_popup_ctr(Clone)",
			"press noti_popup_ctr(Clone) OnCloseButton", "wait 0.1" };
		string output = Battle(phone, 0, "Tank=11 Marine=1 Population=23", 49, place);
		Assert.Contains("mineral 17500, gas 9000, thunder 1700", output);
		Assert.Contains("text \"Victory!\nDeprive 500M 250G of enemy.\nplus victory reward 1500M 500G 200thunder\"", output);
		Assert.Contains("[scene] MenuScene", output);
		// The win is counted in the prefs.
		Assert.Contains("victorysu=1", File.ReadAllText(phone.Prefs));
	}

	[Fact]
	public void LosingToTheRandomOpponentShowsTheLoot()
	{
		using Phone phone = new Phone();
		// A single marine faces the opponent; after 25 s the defeat notice is shown.
		string output = Battle(phone, 0, "Marine=1 Population=1", 1, "press TouchManager OnMarinDeckSelect", "tap readyisland",
			"press CtrInGame OnReadyButton", "wait 25", "show noti_popup_ctr(Clone)", "press noti_popup_ctr(Clone) OnCloseButton", "wait 0.1");
		Assert.Contains("text \"Defeat!\nLost 500M and 250G for loot to enemy\"", output);
		Assert.Contains("[scene] MenuScene", output);
	}

	[Fact]
	public void LosingTheNetworkWhilePausedLeavesTheRoom()
	{
		using Phone phone = new Phone();
		// A new save: pausing online only checks the network, while pausing offline shows the
		// error and leaves for the menu.
		string output = Battle(phone, 0, "", 1, "pause", "wait 0.5", "offline on", "pause", "wait 0.3", "show noti_popup_ctr(Clone)", "wait 3");
		string[] part = output.Split("> offline on");
		Assert.Contains("[phone] checkNetwork", part[0]);
		Assert.DoesNotContain("noti_popup_ctr", part[0]);
		Assert.Contains("text \"Network Error\nExit from the room\"", part[1]);
		Assert.Contains("[scene] MenuScene", part[1]);
		// Planet battles never ask.
		Assert.DoesNotContain("checkNetwork", Battle(phone, 1, "", 1, "offline on", "pause", "wait 3.5"));
	}
}
