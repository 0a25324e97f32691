/*
 * Holds the game's shared state as public static fields on one MonoBehaviour: resources, unit
 * counts, building and construction progress, upgrade levels, spell stock, story and tutorial
 * flags, achievements, balance numbers and UI text. Save copies the persistent part into
 * PlayerPrefs and Load reads it back. Both store each bool as 1 or 0 through setBool and getBool,
 * so the key strings in the two methods must stay identical. Load should run before
 * ReSetMyUpgrade, which derives per-shot damage from the loaded upgrade levels and the planet in
 * EnterPlanet. GameInit clears the per-battle flags, and GetCurrentPlanetName reports the
 * highest-numbered cleared planet from saved data rather than from the fields.
 */
using UnityEngine;

/// <summary>
/// Every member is static, so all values are shared by every instance of this component and by any
/// code that names the class. A value changes only when something assigns it.
/// </summary>
public class GameVar : MonoBehaviour 
{
	public static float ZoomValue;
	
    //test in
	public static bool SUPER_VERSION = false;
	public static bool TEST = false;
	/// <summary>
	/// No method in this class reads TEST, ANDROID, DRAGGING or TAPPING.
	/// </summary>
	public static bool ANDROID = true;
	//test out
	public static bool DRAGGING = false;
	public static bool TAPPING = false;

	#region compile variable
	public static bool MomentNotPress = false;
	public static bool BATTE_START = false;
	public static bool BATTE_READY = false;
	/// <summary>
	/// Has a fixed 25 slots, and nothing in this class fills or clears them.
	/// </summary>
	public static GameObject[] PVP_Unit_obj = new GameObject[25];
	public static GameObject PVP_DElf = null;
	
	#endregion
	
	#region defence unit populations
	/// <summary>
	/// None of these per-unit values is saved. Only TotalPupul is written by Save, and Load reads
	/// it back with a default of 2, which matches this initializer.
	/// </summary>
	public static int MarinePopul = 1;
	public static int TankPopul = 2;
	public static int GhostPopul = 2;
	public static int NinjaPopul = 2;
	public static int GoliathPopul = 2;
	public static int TemplerPopul = 2;
	public static int TotalPupul = 2;
	#endregion
	
	#region game control variable
	/// <summary>
	/// Not saved. ReSetMyUpgrade reads it, and planets 1 and 2 select the lower set of defender
	/// damage bases.
	/// </summary>
	public static int EnterPlanet = 0;
	public static int MineralSort = 1;
	#endregion
	
	#region my resource

	public static int Mineral = 0;
	public static int Gas = 0;
	/// <summary>
	/// These starting values hold only until Load runs. Load replaces them with stored values or
	/// with its own first-run defaults: for Thunder, 1500 normally or 3000 when SUPER_VERSION is
	/// set.
	/// </summary>
	public static int Thunder = 100;
	#endregion
	
	#region my defence unit
	public static int Marine = 0;
	public static int Tank = 0;
	public static int Ghost = 0;
	public static int Ninja = 0;
	public static int Goliath = 0;
	public static int Templer = 0;
	/// <summary>
	/// Load reads Elf inside the SUPER_VERSION branch, so its first-run default is 3 or 2, unlike
	/// the other unit counts, which default to 0.
	/// </summary>
	public static int Elf = 0;
	#endregion
	
	public static int Population = 0;
	#region my unit upgrade values

	/// <summary>
	/// ReSetMyUpgrade shifts each bullet's damage by 0.07 per level. Offence levels add to the
	/// damage player units deal, and defence levels subtract from the damage they take.
	/// </summary>
	public static int LiveUnit_Opence_Upgrade = 0;
	public static int LiveUnit_Depence_Upgrade = 0;
	public static int IronUnit_Opence_Upgrade = 0;
	public static int IronUnit_Depence_Upgrade = 0;
	/// <summary>
	/// Saved as 1 or 0 through setBool. It is separate from the per-battle OSTEAMPEC and DSTEAMPEC
	/// flags, which GameInit clears.
	/// </summary>
	public static bool SteamPec_Upgrade = false;
	#endregion
	
	#region my spell 
	public static int Storm_Amount = 0;
	public static int Lock_Amount = 0;
	public static int Nuclear_Amount = 0;
	#endregion
	
	#region my building
	/// <summary>
	/// Supply, Barrack and Factory array sizes must match the loop bounds and numbered keys in Save
	/// and Load, and the limits named in supply_limit_text, barrack_limit_text and
	/// factory_limit_text.
	/// </summary>
	public static bool[] Supply = new bool[16];
	public static bool[] Barrack = new bool[4]; 
	public static bool[] Factory = new bool[2]; 
	public static bool GasBuilding = false;
	public static bool EngineeringBay = false;
	public static bool Academy = false;
	public static bool Science = false;
	public static bool Armery = false;

	//Construct database//
	public static bool[] Supply_Constructed = new bool[16];
	public static int[] Supply_Rate = new int[16];
	/// <summary>
	/// The string slots stay null until Load assigns them.
	/// </summary>
	public static string[] Supply_Text = new string[16];
	
	public static bool[] Barrack_Constructed = new bool[4];
	public static int[] Barrack_Rate = new int[4];
	public static string[] Barrack_Text = new string[4];
	
	public static bool[] Factory_Constructed = new bool[2]; 
	public static int[] Factory_Rate = new int[2];
	public static string[] Factory_Text = new string[2];
	
	public static bool EngineeringBay_Constructed = false;
	/// <summary>
	/// Save and Load use this spelling, EngeneeringBat, as the key. Changing a key string in only
	/// one of the two methods would make saved values unreadable.
	/// </summary>
	public static int EngeneeringBat_Rate = 0;
	public static string EngeneeringBat_Text = "";
	
	public static bool Gas_Constructed = false;
	public static int Gas_Rate = 0;
	public static string Gas_Text = "";
	
	public static bool Academy_Constructed = false;
	public static int Academy_Rate = 0;
	public static string Academy_Text = "";
	
	public static bool Armery_Constructed = false;
	public static int Armery_Rate = 0;
	public static string Armery_Text = "";
	
	public static bool Science_Constructed = false;
	public static int Science_Rate = 0;
	public static string Science_Text = "";

	#endregion
	
	/// <summary>
	/// Not saved. GameInit sets it back to 0.
	/// </summary>
	public static int AvalablePopul = 0;
	
	#region story quest clear valiable
	/// <summary>
	/// Each flag is saved under its own field name. GetCurrentPlanetName reads these keys from
	/// PlayerPrefs rather than these fields, so a clear set here shows up there only after Save.
	/// </summary>
	public static bool P1_Clear = false;
	public static bool P2_Clear = false;
	public static bool P3_Clear = false;
	public static bool P4_Clear = false;
	public static bool P5_Clear = false;
	public static bool P6_Clear = false;
	public static bool P7_Clear = false;
	public static bool P8_Clear = false;
	public static bool P9_Clear = false;
	public static bool P10_Clear = false;
	public static bool P11_Clear = false;
	public static bool P12_Clear = false;
	public static bool P13_Clear = false;
	public static bool P14_Clear = false;

	/// <summary>
	/// Saved and loaded the same way as the planet clear flags, under their field names.
	/// </summary>
	public static bool Tutorial01 = false;
	public static bool Tutorial02 = false;
	public static bool Tutorial03 = false;
	public static bool Tutorial04 = false;
	
	//IAP//
	public static int ads_availabe = 5;
	#endregion
	
	#region buy variable

	/// <summary>
	/// Save does not write these amounts, so they keep their initializers.
	/// </summary>
	public static int victory_mineral = 500;
	public static int victory_gas = 250;
	public static int tutorial_mineral = 500;
	public static int tutorial_gas = 250;
	#endregion
	
	#region message strings
	public static string tutorial_done_text = "already completed the tutorial";
	public static string tutorial_loading_text = "Loading Tutorial. wait..";
	public static string full_population_text = "It is full population";
	public static string purchase_complete_text = "Purchase Complete";
	public static string not_enough_resources_text = "not enough resources";
	
	public static string supply_limit_text = "Construction disabled. Limit construction number of this buiding is 16";
	public static string barrack_limit_text = "Construction disabled. Limit construction number of this buiding is 4";
	public static string factory_limit_text = "Construction disabled. Limit construction number of this buiding is 2";
	/// <summary>
	/// The limit of 1 matches the single bool flag kept for each of GasBuilding, EngineeringBay,
	/// Academy, Science and Armery.
	/// </summary>
	public static string single_building_limit_text = "Construction disabled. Limit construction number of this buiding is 1";
	
	public static string marine_job = "Marin";
	public static string ninja_job = "Ninja";
	public static string ghost_job = "Dark Ghost";
	public static string templer_job = "Wizard";
	public static string tank_job = "Tank";
	public static string goliath_job = "Hulk Machine";
	
	public static string live_offence_full_text = "living offense upgrade is already fulled";
	public static string live_defence_full_text = "living defence upgrade is already fulled";
	public static string live_offence_job ="living offense up";
	public static string live_defence_job ="living defense up";
	public static string endorphin_done_text = "endorphin already has been upgraded";
	public static string endorphin_job = "endorphin";
	public static string storm_job = "storm";
	public static string iron_offence_full_text = "already iron offense upgrade has fulled";
	public static string iron_offence_job = "iron offense up";
	public static string iron_defence_full_text = "already iron defence upgrade has fulled";
	public static string iron_defence_job = "iron defense up";
	
	public static string lockdown_job = "Space Warps";
	public static string nuclear_job = "Nuclear";
	public static string soldier_limit_text = "exceeded the possible number of soldier";
	
	public static string invade = "Input Population";
	public static string invade_w = "The unit can be placed to start a fight";
	public static string alert = "Choose a unit";
	public static string nothing = "Selected unit is empty";
	public static string elf_already_useed = "Use is possible once in one combat";
	
	public static string lockdown_text = "Touch the target for using Space Warps!";
	public static string storm_text = "Touch the terrain for using storm!";
	public static string nuclear_text = "Touch the terrain for using nuclear!";
	public static string iron_text = "Only available iron units";
	
	
	public static string tut01 = "1.왼쪽 내 유닛데크에서 유닛을 선택한다\n";
	public static string tut02 = "2.지형을 터치해 유닛을 배치한다\n";
	public static string tut03 = "3.오른쪽 아래의 전투시작 버튼을 누른다\n";
	public static string tut04 = "4.내 유닛을 터치해 해당기술을 사용한다";
	
	public static string mine01 = "1.This planet has mines installed\n";
	public static string mine02 = "2.Mine is responsive to iron unit";

	public static string touch_text =  "Touch..";
	public static string user_loading_text = "Loading user info...";
	public static string data_loading_text = "Loading game data...";
	public static string loading_failed_text = "Failed loading...";
	public static string up03 = "Failed loading...";
	public static string p9_required_text = "이르셰임행성까지 클리어한 후 업그레이드 가능합니다";
	public static string net = "Network Error\nExit from the room";
	
	//product purchase string
	public static string product01 = "Bought mineral gram";
	public static string product02 = "Bought mineral kilogram";
	public static string product04 = "removed ads";
	public static string product05 = "Bought Arms gram";
	public static string product06 = "Bought Arms kilogram";
	public static string product07 = "Bought Arms tons";
	public static string product08 = "Bought elf 50 unit";
	#endregion
	
	public static bool isPopUp = false;
	
	#region achievement init
	/// <summary>
	/// Each achievement threshold has its own flag, saved under the field's name. GameEnd itself is
	/// not written by Save.
	/// </summary>
	public static bool GameEnd = false;
	// killsu
	public static bool killsu_10 = false;
	public static bool killsu_50 = false;
	public static bool killsu_100 = false;
	public static bool killsu_200 = false;
	public static bool killsu_500 = false;
	public static bool killsu_1000 = false;
	public static bool killsu_2000 = false;
	public static bool killsu_5000 = false;
	// victory
	public static bool victorysu_5 = false;
	public static bool victorysu_10 = false;
	public static bool victorysu_50 = false;
	public static bool victorysu_100 = false;
	public static bool victorysu_200 = false;
	public static bool victorysu_500 = false;
	public static bool victorysu_1000 = false;
	public static bool victorysu_2000 = false;
	public static bool victorysu_5000 = false;

	/// <summary>
	/// Saved and loaded together with the achievement flags.
	/// </summary>
	public static bool ads_hide = false;
	#endregion

	#region unit speed & defence upgrade
	/// <summary>
	/// These are per-battle flags, and GameInit resets both to false.
	/// </summary>
	public static bool OSTEAMPEC = false;
	public static bool DSTEAMPEC = false;
	//unit ai speed
	public static float OMarineSpeed = 4.5f;
	public static float OMarineSteampecWalkSpeed = 8.2f;
	public static float OMarineSteampecAniSpeed = 2.5f;
	public static float OTankSpeed = 3.5f;
	public static float OGhostSpeed = 7.5f;
	public static float OGoliatSpeed = 5.5f;
	public static float ONinjaSpeed = 8.5f;
	public static float OTemplerSpeed = 2.0f;
	public static float DMarineSpeed = 4.5f;
	public static float DGoliatSpeed = 5.5f;
	public static float DTankSpeed = 3.5f;
	
	//unit hp
	public static float OMarineHP = 40f;
	public static float DMarineHP = 40f;
	public static float OTankHP = 100f;
	public static float DTankHP = 100f;
	public static float OGoliathHP = 130f;
	public static float DGoliathHP = 130f;
	public static float DBossHP = 1100f;
	public static float ONinjaHP = 33f;
	public static float DNinjaHP = 33f;
	public static float OGhostHP = 25f;
	public static float DGhostHP = 25f;
	public static float OTemplerHP = 25f;
	public static float DTemplerHP = 25f;
	
	//unit buff & upgrade damaged
	public static float DefenceUnitDamagedByOffenceMarineBullet = 1.7f + LiveUnit_Opence_Upgrade*0.07f;
	public static float DefenceUnitDamagedByOffenceTankBullet = 12f + IronUnit_Opence_Upgrade*0.07f;
	public static float DefenceUnitDamagedByOffenceGhostBullet = 0.8f + LiveUnit_Opence_Upgrade*0.07f;
	public static float DefenceUnitDamagedByOffenceGoliatBullet = 2f + IronUnit_Opence_Upgrade*0.07f;
	public static float DefenceUnitDamagedByOffenceNinjaBullet = 25.0f + LiveUnit_Opence_Upgrade*0.07f;
	/// <summary>
	/// Storm, nuclear and elf damage have no upgrade term, and ReSetMyUpgrade never recomputes
	/// them.
	/// </summary>
	public static float DefenceUnitDamagedByOffenceTemplerCyonicStorm = 28f;
	public static float DefenceUnitDamagedByOffenceNuclear = 40f;
	public static float DefenceUnitDamagedByOffenceElfBullet = 12f;
	
	/// <summary>
	/// The upgrade is subtracted here, because a defence level lowers the damage player units take.
	/// These bases match the ReSetMyUpgrade branch for planets other than 1 and 2, except the boss
	/// bullet: its base is 30 here and 30.21 in that branch.
	/// </summary>
	public static float OffenceUnitDamagedByDefenceMarineBullet = 1.91f - LiveUnit_Depence_Upgrade*0.07f;
	public static float OffenceUnitDamagedByDefenceTankBullet = 12.21f - IronUnit_Depence_Upgrade*0.07f;
	public static float OffenceUnitDamagedByDefenceGhostBullet = 1.01f - LiveUnit_Depence_Upgrade*0.07f;
	public static float OffenceUnitDamagedByDefenceGoliatBullet = 2.21f - IronUnit_Depence_Upgrade*0.07f;
	public static float OffenceUnitDamagedByDefenceNinjaBullet = 25.21f - LiveUnit_Depence_Upgrade*0.07f;
	public static float OffenceUnitDamagedByDefencTemplerCyonicStorm = 28f;
	public static float OffenceUnitDamagedByDefenceNuclear = 40f;
	public static float OffenceUnitDamagedByDefenceElfBullet = 12f;
	public static float OffenceUnitDamagedByDefenceBossBullet = 30f - LiveUnit_Depence_Upgrade*0.07f;
	/// <summary>
	/// No upgrade level changes mine damage.
	/// </summary>
	public static float OffenceUnitDamagedByDefenceMine = 180f;
	
	//range param
	public static float Storm_Scope = 17f;
	public static float Nulear_Scope = 9f;
	public static float Mine_Scope = 9f;
	public static float cooltime = 4.5f;
	
	public static float GhostLockDownTime = 13.0f;
	
	#endregion

	/// <summary>
	/// Persists across calls. If no clear key is stored, GetCurrentPlanetName returns whatever an
	/// earlier call left here, which is "nothing" on the first call.
	/// </summary>
	static string pname = "nothing";
	public static int pvp_total_popul = 0;
	
	/// <summary>
	/// Writes the persistent fields to PlayerPrefs under keys that Load must read with identical
	/// names, with bools written as 1 or 0 by setBool. EnterPlanet, the battle flags, the per-unit
	/// population values, the ad counter and all derived damage values are not written.
	/// </summary>
	public static void Save()
	{
		PlayerPrefs.SetInt ("TotalPupul", TotalPupul);
		PlayerPrefs.SetInt ("MineralSort", MineralSort);
		PlayerPrefs.SetInt ("Mineral", Mineral);
		PlayerPrefs.SetInt ("Gas", Gas);
		PlayerPrefs.SetInt ("Thunder", Thunder);

        // Unit counts use their field names as keys. Load reads them with a default of 0, except
        // Elf, which it reads inside its SUPER_VERSION branch.
        PlayerPrefs.SetInt("Marine", Marine);
        PlayerPrefs.SetInt("Tank", Tank);
        PlayerPrefs.SetInt("Ghost", Ghost);
        PlayerPrefs.SetInt("Ninja", Ninja);
        PlayerPrefs.SetInt("Ghost", Ghost);
        PlayerPrefs.SetInt("Goliath", Goliath);
        PlayerPrefs.SetInt("Templer", Templer);
        PlayerPrefs.SetInt("Elf", Elf);
		
		PlayerPrefs.SetInt ("Population", Population);
		
		#region my unit upgrade values
		PlayerPrefs.SetInt ("LiveUnit_Opence_Upgrade", LiveUnit_Opence_Upgrade);
		PlayerPrefs.SetInt ("LiveUnit_Depence_Upgrade", LiveUnit_Depence_Upgrade);
		PlayerPrefs.SetInt ("IronUnit_Opence_Upgrade", IronUnit_Opence_Upgrade);
		PlayerPrefs.SetInt ("IronUnit_Depence_Upgrade", IronUnit_Depence_Upgrade);
		// Stored as 1 or 0, and Load treats only a stored 1 as true.
		setBool ("SteamPec_Upgrade",SteamPec_Upgrade);
		#endregion
		#region my spell 
		PlayerPrefs.SetInt ("Storm_Amount", Storm_Amount);
		PlayerPrefs.SetInt ("Lock_Amount", Lock_Amount);
		PlayerPrefs.SetInt ("Nuclear_Amount", Nuclear_Amount);
		#endregion
		
		#region story quest clear valiable
		setBool ("P1_Clear", P1_Clear);
		setBool ("P2_Clear", P2_Clear);
		setBool ("P3_Clear", P3_Clear);
		setBool ("P4_Clear", P4_Clear);
		setBool ("P5_Clear", P5_Clear);
		setBool ("P6_Clear", P6_Clear);
		setBool ("P7_Clear", P7_Clear);
		setBool ("P8_Clear", P8_Clear);
		setBool ("P9_Clear", P9_Clear);
		setBool ("P10_Clear", P10_Clear);
		setBool ("P11_Clear", P11_Clear);
		setBool ("P12_Clear", P12_Clear);
		setBool ("P13_Clear", P13_Clear);
		setBool ("P14_Clear", P14_Clear);
		
		setBool ("Tutorial01", Tutorial01);
		setBool ("Tutorial02", Tutorial02);
		setBool ("Tutorial03", Tutorial03);
		setBool ("Tutorial04", Tutorial04);
		#endregion
		
		#region my building
		// Ownership keys are 1-based and two-digit: Supply[0] is stored as Supply01 and Supply[15]
		// as Supply16. Load uses the same mapping.
		setBool ("Supply01", Supply [0]);
		setBool ("Supply02", Supply [1]);
		setBool ("Supply03", Supply [2]);
		setBool ("Supply04", Supply [3]);
		setBool ("Supply05", Supply [4]);
		setBool ("Supply06", Supply [5]);
		setBool ("Supply07", Supply [6]);
		setBool ("Supply08", Supply [7]);
		setBool ("Supply09", Supply [8]);
		setBool ("Supply10", Supply [9]);
		setBool ("Supply11", Supply [10]);
		setBool ("Supply12", Supply [11]);
		setBool ("Supply13", Supply [12]);
		setBool ("Supply14", Supply [13]);
		setBool ("Supply15", Supply [14]);
		setBool ("Supply16", Supply [15]);
	
		setBool ("Barrack01", Barrack [0]);
		setBool ("Barrack02", Barrack [1]);
		setBool ("Barrack03", Barrack [2]);
		setBool ("Barrack04", Barrack [3]);
	
		setBool ("Factory01", Factory [0]);
		setBool ("Factory02", Factory [1]);
	
		// Each single building is stored as one flag under its field name.
		setBool ("GasBuilding", GasBuilding);
		setBool ("EngineeringBay", EngineeringBay);
		setBool ("Academy", Academy);
		setBool ("Science", Science);
		setBool ("Armery", Armery);

		#region Construed buliding dialog
		//Construct 빌딩 다이얼로그 값//
		for(int i = 0 ; i < 16 ; i ++)
		{
			// These keys are 0-based: index 0 is stored as Supply_Constructed0, Supply_Rate0 and
			// Supply_Text0. The loop bounds 16, 4 and 2 must equal the array lengths, or an index
			// past the end throws IndexOutOfRangeException.
			setBool("Supply_Constructed"+i,Supply_Constructed[i]);
			PlayerPrefs.SetInt("Supply_Rate"+i, Supply_Rate[i]);
			PlayerPrefs.SetString("Supply_Text"+i, Supply_Text[i]);
		}
		for(int i = 0 ; i < 4 ; i ++)
		{
			setBool("Barrack_Constructed"+i,Barrack_Constructed[i]);
			PlayerPrefs.SetInt("Barrack_Rate"+i, Barrack_Rate[i]);
			PlayerPrefs.SetString("Barrack_Text"+i, Barrack_Text[i]);
		}
		for(int i = 0 ; i < 2 ; i ++)
		{
			setBool("Factory_Constructed"+i,Factory_Constructed[i]);
			PlayerPrefs.SetInt("Factory_Rate"+i, Factory_Rate[i]);
			PlayerPrefs.SetString("Factory_Text"+i, Factory_Text[i]);
		}
		
		// The rate and text keys use the EngeneeringBat spelling, and Load reads those exact keys.
		setBool("EngineeringBay_Constructed",EngineeringBay_Constructed);
		PlayerPrefs.SetInt("EngeneeringBat_Rate", EngeneeringBat_Rate);
		PlayerPrefs.SetString("EngeneeringBat_Text", EngeneeringBat_Text);

		setBool("Gas_Constructed",Gas_Constructed);
		PlayerPrefs.SetInt("Gas_Rate", Gas_Rate);
		PlayerPrefs.SetString("Gas_Text", Gas_Text);

		setBool("Academy_Constructed",Academy_Constructed);
		PlayerPrefs.SetInt("Academy_Rate", Academy_Rate);
		PlayerPrefs.SetString("Academy_Text", Academy_Text);

		setBool("Armery_Constructed",Armery_Constructed);
		PlayerPrefs.SetInt("Armery_Rate", Armery_Rate);
		PlayerPrefs.SetString("Armery_Text", Armery_Text);

		setBool("Science_Constructed",Science_Constructed);
		PlayerPrefs.SetInt("Science_Rate", Science_Rate);
		PlayerPrefs.SetString("Science_Text", Science_Text);
		#endregion
		#endregion

        #region achievement save
        // Achievement flags use their field names as keys, matching the reads in Load.
        setBool("killsu_10", killsu_10);
        setBool("killsu_50", killsu_50);
        setBool("killsu_100", killsu_100);
        setBool("killsu_200", killsu_200);
        setBool("killsu_500", killsu_500);
        setBool("killsu_1000", killsu_1000);
        setBool("killsu_2000", killsu_2000);
        setBool("killsu_5000", killsu_5000);

        setBool("victorysu_5", victorysu_5);
        setBool("victorysu_10", victorysu_10);
        setBool("victorysu_50", victorysu_50);
        setBool("victorysu_100", victorysu_100);
        setBool("victorysu_200", victorysu_200);
        setBool("victorysu_500", victorysu_500);
        setBool("victorysu_1000", victorysu_1000);
        setBool("victorysu_2000", victorysu_2000);
        setBool("victorysu_5000", victorysu_5000);

        setBool("ads_hide", ads_hide);
        #endregion
	}
	
	/// <summary>
	/// Replaces each persisted field with its stored value, falling back to the second argument
	/// when the key has never been written, so these defaults only shape a first run. Example: a
	/// fresh install with SUPER_VERSION false gets Mineral 15000, Gas 8000, Thunder 1500 and Elf 2.
	/// After one Save, the stored numbers win whichever branch runs. Damage values are not touched
	/// here, so ReSetMyUpgrade has to follow.
	/// </summary>
	public static void Load()
	{
		TotalPupul = PlayerPrefs.GetInt ("TotalPupul",2);
		
		MineralSort = PlayerPrefs.GetInt ("MineralSort",1);
		if(SUPER_VERSION)
		{
		Mineral = PlayerPrefs.GetInt ("Mineral",20000);
		Gas = PlayerPrefs.GetInt ("Gas",10000);
		Thunder = PlayerPrefs.GetInt ("Thunder",3000);
            Elf = PlayerPrefs.GetInt("Elf", 3);
		}
		else
		{
		Mineral = PlayerPrefs.GetInt ("Mineral",15000);
		Gas = PlayerPrefs.GetInt ("Gas",8000);
		Thunder = PlayerPrefs.GetInt ("Thunder",1500);
            Elf = PlayerPrefs.GetInt("Elf", 2);
		}

        Marine = PlayerPrefs.GetInt("Marine", 0);
        Tank = PlayerPrefs.GetInt("Tank", 0);
        Ghost = PlayerPrefs.GetInt("Ghost", 0);
        Ninja = PlayerPrefs.GetInt("Ninja", 0);
        Goliath = PlayerPrefs.GetInt("Goliath", 0);
        Templer = PlayerPrefs.GetInt("Templer", 0);

		Population = PlayerPrefs.GetInt ("Population", 0);
		#region my unit upgrade values
		LiveUnit_Opence_Upgrade = PlayerPrefs.GetInt ("LiveUnit_Opence_Upgrade", 0);
		LiveUnit_Depence_Upgrade = PlayerPrefs.GetInt ("LiveUnit_Depence_Upgrade", 0);
		IronUnit_Opence_Upgrade = PlayerPrefs.GetInt ("IronUnit_Opence_Upgrade", 0);
		IronUnit_Depence_Upgrade = PlayerPrefs.GetInt ("IronUnit_Depence_Upgrade", 0);
		SteamPec_Upgrade = getBool(PlayerPrefs.GetInt("SteamPec_Upgrade",0));
		#endregion
		#region my spell 
		Storm_Amount = PlayerPrefs.GetInt ("Storm_Amount", 0);
		Lock_Amount = PlayerPrefs.GetInt ("Lock_Amount", 0);
		Nuclear_Amount = PlayerPrefs.GetInt ("Nuclear_Amount", 0);
		#endregion
		
		#region my building
		// Only a stored 1 becomes true. A missing key yields the default 0, which reads as false.
		Supply[0] = getBool(PlayerPrefs.GetInt ("Supply01",0));
		Supply[1] = getBool(PlayerPrefs.GetInt ("Supply02",0));
		Supply[2] = getBool(PlayerPrefs.GetInt ("Supply03",0));
		Supply[3] = getBool(PlayerPrefs.GetInt ("Supply04",0));
		Supply[4] = getBool(PlayerPrefs.GetInt ("Supply05",0));
		Supply[5] = getBool(PlayerPrefs.GetInt ("Supply06",0));
		Supply[6] = getBool(PlayerPrefs.GetInt ("Supply07",0));
		Supply[7] = getBool(PlayerPrefs.GetInt ("Supply08",0));
		Supply[8] = getBool(PlayerPrefs.GetInt ("Supply09",0));
		Supply[9] = getBool(PlayerPrefs.GetInt ("Supply10",0));
		Supply[10] = getBool(PlayerPrefs.GetInt ("Supply11",0));
		Supply[11] = getBool(PlayerPrefs.GetInt ("Supply12",0));
		Supply[12] = getBool(PlayerPrefs.GetInt ("Supply13",0));
		Supply[13] = getBool(PlayerPrefs.GetInt ("Supply14",0));
		Supply[14] = getBool(PlayerPrefs.GetInt ("Supply15",0));
		Supply[15] = getBool(PlayerPrefs.GetInt ("Supply16",0));
		
		Barrack[0] = getBool(PlayerPrefs.GetInt ("Barrack01",0));
		Barrack[1] = getBool(PlayerPrefs.GetInt ("Barrack02",0));
		Barrack[2] = getBool(PlayerPrefs.GetInt ("Barrack03",0));
		Barrack[3] = getBool(PlayerPrefs.GetInt ("Barrack04",0));
		
		Factory[0] = getBool(PlayerPrefs.GetInt ("Factory01",0));
		Factory[1] = getBool(PlayerPrefs.GetInt ("Factory02",0));
		
		GasBuilding = getBool(PlayerPrefs.GetInt ("GasBuilding",0));
		EngineeringBay = getBool(PlayerPrefs.GetInt ("EngineeringBay",0));
		Academy = getBool(PlayerPrefs.GetInt ("Academy",0));
		Science = getBool(PlayerPrefs.GetInt ("Science",0));
		Armery = getBool(PlayerPrefs.GetInt ("Armery",0));

		#region Construed buliding dialog
		//Construct 빌딩 다이얼로그 값//
		for(int i = 0 ; i < 16 ; i ++)
		{
			Supply_Constructed[i] = getBool(PlayerPrefs.GetInt("Supply_Constructed"+i,0));
			Supply_Rate[i] = PlayerPrefs.GetInt("Supply_Rate"+i,0);
			// GetString without a default returns an empty string for a missing key, so these
			// slots are no longer null after Load.
			Supply_Text[i] = PlayerPrefs.GetString("Supply_Text"+i);
		}
		for(int i = 0 ; i < 4 ; i ++)
		{
			Barrack_Constructed[i] = getBool(PlayerPrefs.GetInt("Barrack_Constructed"+i,0));
			Barrack_Rate[i] = PlayerPrefs.GetInt("Barrack_Rate"+i,0);
			Barrack_Text[i] = PlayerPrefs.GetString("Barrack_Text"+i);
		}
		for(int i = 0 ; i < 2 ; i ++)
		{
			Factory_Constructed[i] = getBool(PlayerPrefs.GetInt("Factory_Constructed"+i,0));
			Factory_Rate[i] = PlayerPrefs.GetInt("Factory_Rate"+i,0);
			Factory_Text[i] = PlayerPrefs.GetString("Factory_Text"+i);
		}
		
		EngineeringBay_Constructed = getBool(PlayerPrefs.GetInt("EngineeringBay_Constructed",0));
		EngeneeringBat_Rate = PlayerPrefs.GetInt("EngeneeringBat_Rate",0);
		EngeneeringBat_Text = PlayerPrefs.GetString("EngeneeringBat_Text");

		Gas_Constructed = getBool(PlayerPrefs.GetInt("Gas_Constructed",0));
		Gas_Rate = PlayerPrefs.GetInt("Gas_Rate",0);
		Gas_Text = PlayerPrefs.GetString("Gas_Text");

		Academy_Constructed = getBool(PlayerPrefs.GetInt("Academy_Constructed",0));
		Academy_Rate = PlayerPrefs.GetInt("Academy_Rate",0);
		Academy_Text = PlayerPrefs.GetString("Academy_Text");

		Armery_Constructed = getBool(PlayerPrefs.GetInt("Armery_Constructed",0));
		Armery_Rate = PlayerPrefs.GetInt("Armery_Rate",0);
		Armery_Text = PlayerPrefs.GetString("Armery_Text");

		Science_Constructed = getBool(PlayerPrefs.GetInt("Science_Constructed",0));
		Science_Rate = PlayerPrefs.GetInt("Science_Rate",0);
		Science_Text = PlayerPrefs.GetString("Science_Text");

		#endregion
		#endregion
		
		#region story quest clear valiable
		// These are the same keys GetCurrentPlanetName reads directly.
		P1_Clear = getBool(PlayerPrefs.GetInt("P1_Clear",0));
		P2_Clear =  getBool(PlayerPrefs.GetInt("P2_Clear",0));
		P3_Clear =  getBool(PlayerPrefs.GetInt("P3_Clear",0));
		P4_Clear =  getBool(PlayerPrefs.GetInt("P4_Clear",0));
		P5_Clear =  getBool(PlayerPrefs.GetInt("P5_Clear",0));
		P6_Clear =  getBool(PlayerPrefs.GetInt("P6_Clear",0));
		P7_Clear =  getBool(PlayerPrefs.GetInt("P7_Clear",0));
		P8_Clear =  getBool(PlayerPrefs.GetInt("P8_Clear",0));
		P9_Clear =  getBool(PlayerPrefs.GetInt("P9_Clear",0));
		P10_Clear =  getBool(PlayerPrefs.GetInt("P10_Clear",0));
		P11_Clear =  getBool(PlayerPrefs.GetInt("P11_Clear",0));
		P12_Clear =  getBool(PlayerPrefs.GetInt("P12_Clear",0));
		P13_Clear =  getBool(PlayerPrefs.GetInt("P13_Clear",0));
		P14_Clear =  getBool(PlayerPrefs.GetInt("P14_Clear",0));
		
		Tutorial01 =  getBool(PlayerPrefs.GetInt("Tutorial01",0));
		Tutorial02 =  getBool(PlayerPrefs.GetInt("Tutorial02",0));
		Tutorial03 =  getBool(PlayerPrefs.GetInt("Tutorial03",0));
		Tutorial04 =  getBool(PlayerPrefs.GetInt("Tutorial04",0));
		#endregion

        #region achievement load
        killsu_10 = getBool(PlayerPrefs.GetInt("killsu_10", 0));
        killsu_50 = getBool(PlayerPrefs.GetInt("killsu_50", 0));
        killsu_100 = getBool(PlayerPrefs.GetInt("killsu_100", 0));
        killsu_200 = getBool(PlayerPrefs.GetInt("killsu_200", 0));
        killsu_500 = getBool(PlayerPrefs.GetInt("killsu_500", 0));
        killsu_1000 = getBool(PlayerPrefs.GetInt("killsu_1000", 0));
        killsu_2000 = getBool(PlayerPrefs.GetInt("killsu_2000", 0));
        killsu_5000 = getBool(PlayerPrefs.GetInt("killsu_5000", 0));

        victorysu_5 = getBool(PlayerPrefs.GetInt("victorysu_5", 0));
        victorysu_10 = getBool(PlayerPrefs.GetInt("victorysu_10", 0));
        victorysu_50 = getBool(PlayerPrefs.GetInt("victorysu_50", 0));
        victorysu_100 = getBool(PlayerPrefs.GetInt("victorysu_100", 0));
        victorysu_200 = getBool(PlayerPrefs.GetInt("victorysu_200", 0));
        victorysu_500 = getBool(PlayerPrefs.GetInt("victorysu_500", 0));
        victorysu_1000 = getBool(PlayerPrefs.GetInt("victorysu_1000", 0));
        victorysu_2000 = getBool(PlayerPrefs.GetInt("victorysu_2000", 0));
        victorysu_5000 = getBool(PlayerPrefs.GetInt("victorysu_5000", 0));

        ads_hide = getBool(PlayerPrefs.GetInt("ads_hide", 0));
        #endregion
		
	}
	
	/// <summary>
	/// Only exactly 1 counts as true, so a stored 2 or -1 reads back as false. This matches
	/// setBool, which writes only 1 or 0.
	/// </summary>
	static bool getBool(int value)
	{
		if(value == 1) return true;
		else
		return false;
	}
	/// <summary>
	/// Stores true as 1 and false as 0, the only two values getBool tells apart.
	/// </summary>
	static void setBool(string key,bool value)
	{
		PlayerPrefs.SetInt(key,value?1:0);
	}
	
	/// <summary>
	/// Maps a stage number to a fixed value through the switch. Any stage outside 0 to 18, such as
	/// -1 or 19, keeps the starting value 1. Example: stage 2 returns 10, stages 3 to 5 return 15,
	/// stage 0 and stages 6 to 14 return 23, stage 15 returns 1, and stages 16 to 18 return 2.
	/// </summary>
	public static int getAttackAvailablePopul(int _stage)
	{
		int n = 1;
		switch(_stage)
		{
		case 0 : n = 23;
            break;
		case 1 : n = 5;
            break;
		case 2 : n = 10;
            break;
		case 3 : n = 15;
            break;
		case 4 : n = 15;
            break;
		case 5 : n = 15;
            break;
		case 6 : n = 23;
            break;
		case 7 : n = 23;
            break;
		case 8 : n = 23;
            break;
		case 9 : n = 23;
            break;
		case 10 : n = 23;
            break;
		case 11 : n = 23;
            break;
		case 12 : n = 23;
            break;
		case 13 : n = 23;
            break;
		case 14 : n = 23;
            break;
		case 15 : n = 1;
            break;
		case 16 : n = 2;
            break;
		case 17 : n = 2;
            break;
		case 18 : n = 2;
            break;

		}
		return n;
	}
	public static void ReplayInit()
	{
		
	}
	/// <summary>
	/// Clears the per-battle flags and AvalablePopul. It leaves resources, upgrade levels and the
	/// derived damage values unchanged, so recomputing damage is the separate ReSetMyUpgrade step.
	/// </summary>
	public static void GameInit()
	{
		OSTEAMPEC = false;
		DSTEAMPEC = false;
		BATTE_START = false;
		BATTE_READY = false;
		AvalablePopul = 0;
		
	}

    #region initialize each planet defender's upgrades
    /// <summary>
    /// Recomputes the upgrade-dependent damage fields from the current upgrade levels and
    /// EnterPlanet. It should run after Load and after any change to an upgrade level or to
    /// EnterPlanet, because the fields otherwise keep their earlier values.
    /// </summary>
    public static void ReSetMyUpgrade()
    {

        
        //damage
        DefenceUnitDamagedByOffenceMarineBullet = 1.7f + LiveUnit_Opence_Upgrade * 0.07f;
        DefenceUnitDamagedByOffenceTankBullet = 12f + IronUnit_Opence_Upgrade * 0.07f;
        DefenceUnitDamagedByOffenceGhostBullet = 0.8f + LiveUnit_Opence_Upgrade * 0.07f;
        DefenceUnitDamagedByOffenceGoliatBullet = 2f + IronUnit_Opence_Upgrade * 0.07f;
        DefenceUnitDamagedByOffenceNinjaBullet = 25.0f + LiveUnit_Opence_Upgrade * 0.07f;


        
        // Planets 1 and 2 use the same bases as the offence side. Every other value of
        // EnterPlanet, including 0, takes the else branch with bases 0.21 higher.
        if(EnterPlanet == 1 || EnterPlanet == 2)
        {
            OffenceUnitDamagedByDefenceMarineBullet = 1.7f - LiveUnit_Depence_Upgrade * 0.07f;
            OffenceUnitDamagedByDefenceTankBullet = 12f - IronUnit_Depence_Upgrade * 0.07f;
            // Ghost bullets are reduced by the living defence upgrade, Goliath bullets by the iron
            // one.
            OffenceUnitDamagedByDefenceGhostBullet = 0.8f - LiveUnit_Depence_Upgrade * 0.07f;
            OffenceUnitDamagedByDefenceGoliatBullet = 2f - IronUnit_Depence_Upgrade * 0.07f; 
            OffenceUnitDamagedByDefenceNinjaBullet = 25f - LiveUnit_Depence_Upgrade * 0.07f;
            OffenceUnitDamagedByDefenceBossBullet = 30f - LiveUnit_Depence_Upgrade*0.07f; 
        }
        else
        {
            // Example: defence level 3 outside planets 1 and 2 gives 1.91 - 0.21 = 1.70 per marine
            // bullet, against 1.7 - 0.21 = 1.49 on planet 1.
            OffenceUnitDamagedByDefenceMarineBullet = 1.91f - LiveUnit_Depence_Upgrade * 0.07f;
            OffenceUnitDamagedByDefenceTankBullet = 12.21f - IronUnit_Depence_Upgrade * 0.07f;
            OffenceUnitDamagedByDefenceGhostBullet = 1.01f - LiveUnit_Depence_Upgrade * 0.07f;
            OffenceUnitDamagedByDefenceGoliatBullet = 2.21f - IronUnit_Depence_Upgrade * 0.07f;
            OffenceUnitDamagedByDefenceNinjaBullet = 25.21f - LiveUnit_Depence_Upgrade * 0.07f;
            // The boss base in this branch is 30.21, while the field initializer uses 30, so the
            // value changes on the first call even at level 0.
            OffenceUnitDamagedByDefenceBossBullet = 30.21f - LiveUnit_Depence_Upgrade * 0.07f;
        }

    }
    #endregion
	
	/// <summary>
	/// Checks the saved clear keys from P1 to P14 in order and lets each later match overwrite
	/// pname, so the highest-numbered cleared planet wins, whatever gaps lie below it. Example:
	/// with only P1_Clear and P3_Clear stored as 1, it returns Gaspra. Because it reads
	/// PlayerPrefs, clears that have not been saved yet are not seen.
	/// </summary>
	public static string GetCurrentPlanetName ()
	{
		if(getBool(PlayerPrefs.GetInt("P1_Clear",0))) // ZETA
		{
			pname = "Zeta";
		}
		if(getBool(PlayerPrefs.GetInt("P2_Clear",0))) // EROSs
		{
			pname = "Eros";
		}
		if(getBool(PlayerPrefs.GetInt("P3_Clear",0))) // GASPRA
		{
			pname = "Gaspra";
		}
		if(getBool(PlayerPrefs.GetInt("P4_Clear",0))) // SPECTRU
		{
			pname = "Spectru";
		}
		if(getBool(PlayerPrefs.GetInt("P5_Clear",0))) // ERRHEIM
		{
			pname = "ErrHeim";
		}
		
		if(getBool(PlayerPrefs.GetInt("P6_Clear",0))) // ZARBILL
		{
			pname = "Zarbill";
		}
		
		if(getBool(PlayerPrefs.GetInt("P7_Clear",0))) // BABILLAIM
		{
			pname = "Babillaim";
		}
		
		if(getBool(PlayerPrefs.GetInt("P8_Clear",0))) // ARUS
		{
			pname = "Arus";
		}
		if(getBool(PlayerPrefs.GetInt("P9_Clear",0))) // EURUSHEIM
		{
			pname = "EuruSheim";
		}
		if(getBool(PlayerPrefs.GetInt("P10_Clear",0))) // ECLIPSE
		{
			pname = "Eclipse";
		}
		
		if(getBool(PlayerPrefs.GetInt("P11_Clear",0))) // TOBALON
		{
			pname = "Tobalon";
		}
		
		if(getBool(PlayerPrefs.GetInt("P12_Clear",0))) // BRIXIS
		{
			pname = "Brixis";
		}
		
		if(getBool(PlayerPrefs.GetInt("P13_Clear",0))) // HELLIZER
		{
			pname = "Hellizer";
		}
		if(getBool(PlayerPrefs.GetInt("P14_Clear",0))) // HELLBOUND
		{
			pname = "Hellbound";
		}
		
		return pname;
	}
}
