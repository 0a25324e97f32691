using System.IO;
using Xunit;

public class BattleTests
{
	// A saved game (PlayerPrefs lines) entering planet N: the title loads the save, then the battle
	// scene plays with GameVar.EnterPlanet N, as the planet map leaves it.
	static string Battle(Phone phone, int planet, string save, string commands)
	{
		File.WriteAllText(phone.Prefs, save.Replace(' ', '\n'));
		phone.Preset["GameVar.EnterPlanet"] = planet;
		return phone.Run("load example1\n" + commands, "TitleScene");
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
}
