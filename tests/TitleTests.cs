/*
 * Checks the title flow from a cold start: the logo, then the title's touch prompt, sign-in that
 * fails offline and reaches the base online, the store link, and a new game that survives a
 * restart through its save.
 */
using Xunit;

public class TitleTests
{
	[Fact]
	public void StartPlaysLogoThenTitle()
	{
		using Phone phone = new Phone();
		string output = phone.Run("wait 1\nscreen\nwait 1.5\nscreen");
		Assert.Contains("[scene] Logo", output);
		int title = output.IndexOf("[scene] TitleScene");
		// The title must appear only after the later wait, not during the first second.
		Assert.True(title > output.IndexOf("> wait 1.5"));
		Assert.Contains("\"Touch..\"", output.Substring(title));
	}

	[Fact]
	public void SignInLoadsMenuAndFailsOffline()
	{
		using Phone phone = new Phone();
		// Offline, sign-in shows the loading label, then the failure label, and stays on the
		// title; online, it goes on to the menu.
		string output = phone.Run("offline on\ntap start\nscreen\nwait 1\nscreen\noffline off\ntap start\nwait 0.466\nscreen\nwait 0.5\nstate", "TitleScene");
		string[] parts = output.Split("> offline off");
		Assert.Contains("\"Loading user info...\"", parts[0]);
		Assert.Contains("\"Failed loading...\"", parts[0]);
		Assert.DoesNotContain("[scene] MenuScene", parts[0]);
		Assert.Contains("[scene] MenuScene", parts[1]);
		// Signed in: the label shows for one frame before the base loads.
		Assert.Contains("\"Loading game data...\"", parts[1].Substring(0, parts[1].IndexOf("[scene] MenuScene")));
		Assert.Contains("scene MenuScene", parts[1]);
	}

	[Fact]
	public void StoreLinkOpensMarket()
	{
		using Phone phone = new Phone();
		Assert.Contains("[url] market://details?id=com.example.app", phone.Run("tap linkbtn", "TitleScene"));
	}

	[Fact]
	public void NewGameIsSavedAndLoadedAfterRestart()
	{
		using Phone phone = new Phone();
		// A run that only opens the title already shows a new game's amounts.
		Assert.Contains("mineral 15000, gas 8000, thunder 1500, elf 2", phone.Run("state", "TitleScene"));
		phone.Run("tap start\nwait 1\ntap Mineral\ntap Mineral\npress MenuManager OnBattleButton\nwait 1", "TitleScene");
		// Two taps on Mineral gain between 2 and 6 mineral; a new run must then show exactly the
		// saved amount.
		int saved = (int)phone.Value("GameVar", "Mineral");
		Assert.InRange(saved, 15002, 15006);
		Assert.Contains("mineral " + saved + ", gas 8000", phone.Run("state", "TitleScene"));
	}
}
