using System.IO;
using Xunit;

public class StoreTests
{
	// The title loads the save (or a new game) first, as the real path does.
	const string ToStore = "load StoreScene\n";

	[Fact]
	public void TradeGasForThunderSavesAndNeedsGas()
	{
		using Phone phone = new Phone();
		string output = phone.Run(ToStore + "press CtrStore Product03\nshow noti_popup_ctr(Clone)", "TitleScene");
		Assert.Contains("txt (active) text \"Bought 500 thunder.\"", output);
		Assert.Contains("mineral 15000, gas 7500, thunder 2000", phone.Run("state", "TitleScene"));

		File.AppendAllText(phone.Prefs, "Gas=300\n");
		output = phone.Run(ToStore + "press CtrStore Product03\nshow noti_popup_ctr(Clone)\nstate", "TitleScene");
		Assert.Contains("txt (active) text \"Not enough Resources.\"", output);
		Assert.Contains("mineral 15000, gas 300, thunder 2000", output);
	}

	[Fact]
	public void PurchasesAskBillingWhichAnswersUnpaid()
	{
		using Phone phone = new Phone();
		string output = phone.Run(ToStore + "press CtrStore Product01\npress CtrStore Product02\npress CtrStore Product04\npress CtrStore Product05\npress CtrStore Product06\npress CtrStore Product07\npress CtrStore Product08\nwait 0.1\nstate", "TitleScene");
		foreach (string item in new[] { "product01", "product02", "product04", "product05", "product06", "product07", "product08" })
		{
			Assert.Contains("[phone] BuyItem " + item, output);
			Assert.Contains("[billing] " + item + " cancel", output);
		}
		Assert.Contains("mineral 15000, gas 8000, thunder 1500, elf 2", output);
		Assert.Contains("spells: storm 0, space warps 0, nuclear 0", output);
		Assert.Equal(false, phone.Value("GameVar", "ads_hide"));
		Assert.DoesNotContain("[error]", output);
	}

	[Fact]
	public void PaidPurchasesGrantShowNoticeAndSave()
	{
		using Phone phone = new Phone();
		string output = phone.Run(ToStore + "press CtrStore Product01\nshow txt\npress noti_popup_ctr(Clone) OnCloseButton\nwait 1\n"
			+ "press CtrStore Product04\nshow txt\npress noti_popup_ctr(Clone) OnCloseButton\nwait 1\n"
			+ "press CtrStore Product05\nshow txt\npress noti_popup_ctr(Clone) OnCloseButton\nwait 1\n"
			+ "press CtrStore Product08\nshow txt", "TitleScene", "product01", "product04", "product05", "product08");
		foreach (string text in new[] { "Bought mineral gram", "removed ads", "Bought Arms gram", "Bought elf 50 unit" })
			Assert.Contains("txt (active) text \"" + text + "\"", output);
		output = phone.Run("state", "TitleScene");
		Assert.Contains("mineral 30000, gas 13000, thunder 1500, elf 52", output);
		Assert.Contains("spells: storm 50, space warps 50, nuclear 50", output);
		Assert.Equal(true, phone.Value("GameVar", "ads_hide"));
	}

	[Fact]
	public void LeavingSavesAndLoadsMenu()
	{
		using Phone phone = new Phone();
		foreach (string leave in new[] { "press CtrStore OnBackButton", "key escape" })
		{
			File.Delete(phone.Prefs);
			string output = phone.Run(ToStore + leave + "\nwait 0.1", "TitleScene");
			Assert.Contains("[scene] MenuScene", output.Substring(output.IndexOf("> " + leave)));
			Assert.Contains("Mineral=15000", File.ReadAllText(phone.Prefs));
		}
	}
}
