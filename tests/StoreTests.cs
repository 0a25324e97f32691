/*
 * Drives the game through Phone scripts, with one command per line, each starting at the named
 * scene, and checks the printed output, the state dump and the prefs file. Each test builds a new
 * Phone with using so it is disposed at the end. Several tests edit phone.Prefs between runs to
 * set up a save that the next run reads. A new game starts at 15000 mineral, 8000 gas, 1500
 * thunder and 2 elves, and every worked number below starts there. Strings given after the scene
 * name are the products the tests expect billing to answer as paid.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The store scene, the base's shop, in-app purchases, reward ads, rankings and achievements.
public class StoreTests
{
	// The title loads the save (or a new game) first and activates Play Games, as the real path does.
	const string ToStore = "load StoreScene\n", ToBase = "tap start\nwait 1\n";
	/// <summary>
	/// Presses the menu's reward button directly; each press asks the ads service for one video.
	/// </summary>
	const string Reward = "press MenuManager OnRewardButton\n";
	static readonly string[] Shop = { "StoreBG", "StoreMineral", "StoreThunder", "StoreText", "StoreTextThunder", "StoreTextAds", "StoreTextFew", "StoreFew",
		"StoreTextMany", "StoreMany", "buybtn", "buybtnthunder", "buybtnads", "buybtnfewmineral", "buybtnmanymineral", "closebtn" };
	// The scene's shop button shows the shop's objects.
	static readonly string OpenShop = string.Concat(Shop.Select(name => "activate " + name + "\n"));

	/// <summary>
	/// Counts non-overlapping literal occurrences; Regex.Escape keeps "(", "." and "[" in the
	/// searched text from acting as regex syntax.
	/// </summary>
	static int Count(string output, string text) { return Regex.Matches(output, Regex.Escape(text)).Count; }

	[Fact]
	public void TradeGasForThunderSavesAndNeedsGas()
	{
		using Phone phone = new Phone();
		// Product03 trades gas for thunder inside the store.
		string output = phone.Run(ToStore + "press CtrStore Product03\nshow noti_popup_ctr(Clone)", "TitleScene");
		Assert.Contains("txt (active) text \"Bought 500 thunder.\"", output);
		// 500 gas buys 500 thunder, so 8000 gas becomes 7500 and 1500 thunder becomes 2000; a
		// fresh run reading these amounts shows the trade was saved.
		Assert.Contains("mineral 15000, gas 7500, thunder 2000", phone.Run("state", "TitleScene"));

		// The appended entry comes after the earlier Gas entry, and the test expects it to win,
		// leaving 300 gas, below the 500 the trade needs.
		File.AppendAllText(phone.Prefs, "Gas=300\n");
		output = phone.Run(ToStore + "press CtrStore Product03\nshow noti_popup_ctr(Clone)\nstate", "TitleScene");
		Assert.Contains("txt (active) text \"Not enough Resources.\"", output);
		// A refused trade leaves every amount unchanged, including the 2000 thunder saved by the
		// first run.
		Assert.Contains("mineral 15000, gas 300, thunder 2000", output);
	}

	[Fact]
	public void PurchasesAskBillingWhichAnswersUnpaid()
	{
		using Phone phone = new Phone();
		// No paid products are given, so billing cancels all seven; PurchaseOk is then sent once
		// from the script and once through AndroidManager, and the network check is answered
		// false.
		string output = phone.Run(ToStore + "press CtrStore Product01\npress CtrStore Product02\npress CtrStore Product04\npress CtrStore Product05\npress CtrStore Product06\npress CtrStore Product07\npress CtrStore Product08\nwait 0.1\n"
			+ "answer PurchaseOk product01\npress AndroidManager PurchaseOk product08\nanswer checkNetworkResult false\nwait 0.1\nstate", "TitleScene");
		foreach (string item in new[] { "product01", "product02", "product04", "product05", "product06", "product07", "product08" })
		{
			Assert.Contains("[phone] BuyItem " + item, output);
			Assert.Contains("[billing] " + item + " cancel", output);
		}
		// Nothing was granted: the amounts equal a new game's.
		Assert.Contains("mineral 15000, gas 8000, thunder 1500, elf 2", output);
		Assert.Contains("spells: storm 0, space warps 0, nuclear 0", output);
		// Only billing answers a purchase, and only the network answers its check.
		Assert.Equal(2, Count(output, "[player] only the phone answers PurchaseOk"));
		Assert.Contains("[player] only the phone answers checkNetworkResult", output);
		// Removing ads needs a paid product04, so the saved flag stays false.
		Assert.Equal(false, phone.Value("GameVar", "ads_hide"));
		Assert.DoesNotContain("[error]", output);
	}

	[Fact]
	public void PaidPurchasesGrantShowNoticeAndSave()
	{
		using Phone phone = new Phone();
		// Each notice is closed and a second waited so that the next purchase opens a new popup.
		string output = phone.Run(ToStore + "press CtrStore Product01\nshow txt\npress noti_popup_ctr(Clone) OnCloseButton\nwait 1\n"
			+ "press CtrStore Product04\nshow txt\npress noti_popup_ctr(Clone) OnCloseButton\nwait 1\n"
			+ "press CtrStore Product05\nshow txt\npress noti_popup_ctr(Clone) OnCloseButton\nwait 1\n"
			+ "press CtrStore Product08\nshow txt", "TitleScene", "product01", "product04", "product05", "product08");
		foreach (string text in new[] { "Bought mineral gram", "removed ads", "Bought Arms gram", "Bought elf 50 unit" })
			Assert.Contains("txt (active) text \"" + text + "\"", output);
		output = phone.Run("state", "TitleScene");
		// product01 adds 15000 mineral and 5000 gas (15000 to 30000, 8000 to 13000), product08
		// adds 50 elves (2 to 52), and product05 adds 50 of each spell.
		Assert.Contains("mineral 30000, gas 13000, thunder 1500, elf 52", output);
		Assert.Contains("spells: storm 50, space warps 50, nuclear 50", output);
		// Read from the save, so the paid product04 was stored.
		Assert.Equal(true, phone.Value("GameVar", "ads_hide"));
	}

	[Fact]
	public void LeavingSavesAndLoadsMenu()
	{
		using Phone phone = new Phone();
		// The back button and the escape key must both leave the same way.
		foreach (string leave in new[] { "press CtrStore OnBackButton", "key escape" })
		{
			// With the prefs deleted first, Mineral=15000 can only come from the save made on
			// leaving.
			File.Delete(phone.Prefs);
			string output = phone.Run(ToStore + leave + "\nwait 0.1", "TitleScene");
			// Searching only after the leave command ties the menu load to that command.
			Assert.Contains("[scene] MenuScene", output.Substring(output.IndexOf("> " + leave)));
			Assert.Contains("Mineral=15000", File.ReadAllText(phone.Prefs));
		}
	}

	[Fact]
	public void ShopSellsGoldMineralOnce()
	{
		using Phone phone = new Phone();
		// The choice dialog is answered with 1, the value printed after its text; the shop is then
		// reopened for a second buy.
		string output = phone.Run(ToBase + OpenShop + "tap buybtn\nanswer showChoiceDialogResult 1\nstate\nshow Mineral01\nshow Mineral\nshow buybtn\nshow StoreBG\n"
			+ OpenShop + "tap buybtn", "TitleScene");
		Assert.Contains("[phone] showChoiceDialog 골드미네랄을 구매하겠습니까?\n 5000M 소모 | 1", output);
		// Gold mineral costs 5000 mineral, so 15000 becomes 10000, and mineral sort moves to 2.
		Assert.Contains("mineral 10000, gas 8000", output);
		Assert.Contains("mineral sort 2", output);
		// After the sale the gold mineral object shows, while the plain one, the buy button and
		// the shop background hide.
		foreach (string shown in new[] { "Mineral01 (active)", "Mineral (inactive)", "buybtn (inactive)", "StoreBG (inactive)" }) Assert.Contains(shown, output);
		// A second tap on buy gives this notice instead of a second sale.
		Assert.Contains("[phone] showDialogCustomOneButton 이미 골드 미네랄을 구입하였습니다", output);

		// 4999 mineral is one short of the 5000 price, and the sort is set back to 1.
		File.AppendAllText(phone.Prefs, "Mineral=4999\nMineralSort=1\n");
		output = phone.Run(ToBase + OpenShop + "tap buybtn\nanswer showChoiceDialogResult 1\nstate", "TitleScene");
		Assert.Contains("[phone] showToast not enough resources", output);
		Assert.Contains("mineral 4999, gas 8000", output);
		Assert.Contains("mineral sort 1", output);
	}

	[Fact]
	public void ShopTradesForThunderAndCloses()
	{
		using Phone phone = new Phone();
		// After the trade the camera is dragged, then the shop is closed and every shop object is
		// shown.
		string output = phone.Run(ToBase + OpenShop + "tap buybtnthunder\nanswer showChoiceDialogResult 2\nstate\ndrag 0 100\nshow Main Camera\ntap closebtn\nshow Main Camera\n"
			+ string.Concat(Shop.Select(name => "show " + name + "\n")), "TitleScene");
		Assert.Contains("[phone] showChoiceDialog 번개 100개를 구매하겠습니까?\n 1000M 100G 소모 | 2", output);
		// 100 thunder costs 1000 mineral and 100 gas: 15000, 8000 and 1500 become 14000, 7900 and
		// 1600.
		Assert.Contains("mineral 14000, gas 7900, thunder 1600", output);
		// After the drag the camera's y starts with 1; after closing, it is 2.23.
		Assert.Matches(@"Main Camera \(active\) tag MainCamera at \([-0-9.]+, 1\.\d+,", output);
		Assert.Matches(@"Main Camera \(active\) tag MainCamera at \([-0-9.]+, 2\.23,", output);
		// The leading newline requires each name to start a line of output.
		foreach (string name in Shop) Assert.Contains("\n" + name + " (inactive)", output);
	}

	[Fact]
	public void ShopPurchasesUseTheProductNames()
	{
		// Mended: the shop asked billing for "remove_ads", "few_mineral", "many_mineral", which PurchaseOk does not know.
		using Phone phone = new Phone();
		// Only product04 and product02 are paid, so the few-mineral button's product01 is
		// cancelled.
		string output = phone.Run(ToBase + OpenShop + "tap buybtnads\ntap buybtnfewmineral\ntap buybtnmanymineral\nwait 0.1\nstate", "TitleScene", "product04", "product02");
		Assert.Contains("[billing] product04 ok", output);
		Assert.Contains("[billing] product01 cancel", output);
		Assert.Contains("[billing] product02 ok", output);
		// product02 alone adds 80000 mineral and 30000 gas: 15000 becomes 95000 and 8000 becomes
		// 38000.
		Assert.Contains("mineral 95000, gas 38000", output);
		Assert.Equal(true, phone.Value("GameVar", "ads_hide"));
	}

	[Fact]
	public void RewardAdPaysWhenWatched()
	{
		using Phone phone = new Phone();
		// The first view runs to the end; "ads skip" makes the next view be skipped.
		string output = phone.Run(ToBase + Reward + "wait 0.1\nshow txt\nstate\nads skip\n" + Reward + "wait 0.1\nstate", "TitleScene");
		Assert.Contains("[ads] video Finished", output);
		Assert.Contains("txt (active) text \"Reward!\n300M 150G 50thunder\"", output);
		Assert.Contains("[ads] video Skipped", output);
		Assert.Contains("[phone] showToast if you skip,reward not payed", output);
		// 300 mineral, 150 gas and 50 thunder are paid once: both state dumps match, so the
		// skipped view paid nothing.
		Assert.Equal(new[] { 15300, 15300 }, BaseTests.Amounts(output, "mineral"));
		Assert.Equal(new[] { 8150, 8150 }, BaseTests.Amounts(output, "gas"));
		Assert.Equal(new[] { 1550, 1550 }, BaseTests.Amounts(output, "thunder"));
	}

	[Fact]
	public void RewardAdsEndForTheDay()
	{
		// A day gives 15 views: its first view uses one, and so does a skipped view.
		using Phone phone = new Phone();
		string end = "[phone] showToast Today Reward is end. try tomorrow";
		// One skipped view, one watched, then 13 more use all 15 views; the two presses before the
		// half-second wait give one end notice, and the press after it gives the second.
		string output = phone.Run(ToBase + Reward + "ads skip\n" + Reward + "ads watch\n" + string.Concat(Enumerable.Repeat(Reward, 13)) + "wait 0.1\nstate\n" + Reward + Reward + "wait 0.5\n" + Reward + "state", "TitleScene");
		Assert.Equal(14, Count(output, "[ads] video Finished"));
		Assert.Equal(1, Count(output, "[ads] video Skipped"));
		Assert.Equal(2, Count(output, end));
		Assert.True(output.IndexOf(end) < output.IndexOf("> wait 0.5") && output.LastIndexOf(end) > output.IndexOf("> wait 0.5"));
		// 14 paid views add 4200 mineral, 2100 gas and 700 thunder to 15000, 8000 and 1500, and
		// both state dumps show the same amounts.
		Assert.Equal(2, Count(output, "mineral 19200, gas 10100, thunder 2200"));  // 14 views paid, none after

		// A new UTC day gives views again.
		File.AppendAllText(phone.Prefs, "EventDay=" + DateTime.UtcNow.AddDays(-1).ToString("dd MMMM, yyyy") + "\n");
		// The saved day is set to yesterday in the "dd MMMM, yyyy" form, so the first press of the
		// next run is paid again.
		Assert.Contains("[ads] video Finished", phone.Run(ToBase + Reward, "TitleScene"));
	}

	[Fact]
	public void ReportsScoresPaysMilestonesOnceShowsBoards()
	{
		using Phone phone = new Phone();
		// The save starts with 50 kills and 5 victories, so reaching the base reports them.
		File.WriteAllText(phone.Prefs, "killsu=50\nvictorysu=5\n");
		string output = phone.Run(ToBase + "state\npress MenuManager OnStoreButton\nwait 0.1\npress CtrStore OnBackButton\nwait 0.1\nstate\npress MenuManager OnRankButton\nload SearchScene\npress SearchManager OnMission", "TitleScene");
		// visits[0] holds everything before the back press; visits[1] holds the rest, including
		// the second state and the rank and mission presses.
		string[] visits = output.Split("> press CtrStore OnBackButton");
		Assert.Contains("[play games] score 50 on YOUR_LEADERBOARD_ID_KILLS", visits[0]);
		Assert.Contains("[play games] score 5 on YOUR_LEADERBOARD_ID_VICTORIES", visits[0]);
		foreach (string id in new[] { "KILLS_10", "KILLS_50", "VICTORIES_5" }) Assert.Contains("[play games] achievement YOUR_ACHIEVEMENT_ID_" + id + " 100%", visits[0]);
		Assert.DoesNotContain("KILLS_100", visits[0]);
		// Three milestones each pay 1000 mineral, 500 gas and 50 thunder: 15000, 8000 and 1500
		// become 18000, 9500 and 1650.
		Assert.Equal(3, Count(visits[0], "[phone] showToast Mission Reward : 1000M 500G 50 thunder"));
		Assert.Contains("mineral 18000, gas 9500, thunder 1650", visits[0]);

		Assert.Contains("[play games] score 50 on YOUR_LEADERBOARD_ID_KILLS", visits[1]);
		// Returning from the store reports the score again but unlocks and pays nothing new.
		Assert.DoesNotContain("] achievement ", visits[1]);
		Assert.DoesNotContain("Mission Reward", visits[1]);
		Assert.Contains("mineral 18000, gas 9500, thunder 1650", visits[1]);
		Assert.Contains("[play games] leaderboard screen", visits[1]);
		Assert.Contains("[play games] achievements screen", output.Substring(output.IndexOf("> press SearchManager OnMission")));

		// A milestone reached while the report fails (offline) is paid on a later visit online.
		File.WriteAllText(phone.Prefs, "Marine=5\nPopulation=5\nkillsu=8\n");
		// Starting from 8 kills, the battle's kills reach KILLS_10, and the result is confirmed
		// while the phone is offline.
		output = phone.Run(ToBase + "load SearchScene\ntap planet01\nwait 1.4\npress TouchManager OnMarinDeckSelect\n" +
			"touch 1785 506\ntouch 1831 404\ntouch 1743 598\ntouch 1892 456\ntouch 1843 553\npress TouchManager OnStartBattle\nwait 27\n" +
			"offline on\npress result_popup_ctr(Clone) OnOkButton\nwait 0.1\npress SearchManager OnBackMenu\nwait 2\nstate\n" +
			"offline off\npress MenuManager OnStoreButton\nwait 0.1\npress CtrStore OnBackButton\nwait 0.1\nstate", "TitleScene");
		// visits[0] covers the offline part up to its state dump; visits[1] covers the store visit
		// made online.
		visits = output.Split("> offline off");
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_KILLS_10 100% failed", visits[0]);
		Assert.DoesNotContain("Mission Reward", visits[0]);
		Assert.Contains("[phone] showToast Mission Reward : 1000M 500G 50 thunder", visits[1]);
		int[] mineral = BaseTests.Amounts(output, "mineral");
		// mineral[0] comes from the state dump taken offline and mineral[1] from the one taken
		// after the online visit, so that visit paid exactly one milestone's 1000 mineral.
		Assert.Equal(mineral[0] + 1000, mineral[1]);
	}
}
