/*
 * Bridges the game and the Android activity in both directions. The public show, buy and exit
 * methods pass their arguments as strings to same-named Java methods on the current activity. The
 * private methods that take one string are not called inside this class; they act on a dialog or
 * purchase result by checking and spending GameVar resources, starting timers, showing toasts or
 * dialogs, loading scenes and saving. Each showMenuDialog_* building variant stores its GameObject
 * in obj before opening the dialog, because the matching result handler starts the build timer on
 * that object.
 */
using UnityEngine;
using System;

public class AndroidManager : MonoBehaviour {
	/// <summary>
	/// Cache for the Instance getter; it is filled on first access, either with an existing
	/// component in the scene or with a newly created one.
	/// </summary>
	private static AndroidManager _instance;//싱글턴
	/// <summary>
	/// Set once in Awake; every outgoing call goes through it, so calling any public method before
	/// Awake has run throws a NullReferenceException.
	/// </summary>
	public AndroidJavaObject activity;//안드로이드를 담당하는 변수
	/// <summary>
	/// Building that opened the last menu dialog; the Barrack, Engineering, Academy, Armery,
	/// Science and Factory result handlers call GetComponent&lt;BuildingProcess&gt;() on it.
	/// </summary>
	private GameObject obj;//안드로이드의 실행결과를 가지고 들어오는 씬에 대한 변수

    

	/// <summary>
	/// Overwritten by LabelLog with the prefix "Log : " on each message.
	/// </summary>
	public string androidLog = "No Log";//안드로이드의 로그를 체크하기 위한 변수

	public string fps = "No fps";//초당 프레임수를 체크하기 위한 변수

	//아이템 구매했을때, 구매실패했을때 결과에 대한 변수
	public string purchaseOkItemID = string.Empty;
	/// <summary>
	/// Both IDs are stored as received by PurchaseOk and PurchaseCancel, including IDs that match
	/// no product branch.
	/// </summary>
	public string purchaseCancelItemID = string.Empty;

	private string NickName = string.Empty;

	//경쟁1위 변수
	public bool character2State = false;
	public bool character3State = false;
	public bool character4State = false;
	public bool character5State = false;

	//히어로 구매시 구매완료, 취소완료 상태 변수
	public bool purchaseOk = false;
	public bool purchaseCancel = false;

	public string sp_rtn = string.Empty;//save된 xml가져오기

	public bool TIMEOUT = true;//네트워크의 관한 타임 변수

	/// <summary>
	/// Holds the raw string passed to checkNetworkResult, and starts as "true".
	/// </summary>
	public string isNetWork = "true";


	void Awake() {//생성자
		// Reads the static currentActivity field of Unity's UnityPlayer Java class, which is the
		// activity object the Java-side methods below are called on.
		AndroidJavaClass tempClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = tempClass.GetStatic<AndroidJavaObject>("currentActivity");
	}

	//-------------- 안드로이드의 public 메소드 구현 ---------------------//

	
		private void OnGUI() {
	}

	public void Buy(string ItemID) {// 인앱 결제
		// Prefixing with string.Empty turns a null argument into "" through C# string
		// concatenation, so the Java method receives an empty string instead of null; the same
		// pattern recurs in the calls below.
		activity.Call("BuyItem", string.Empty + ItemID);
	}

	public void Exit() {//종료펑션
		activity.Call("quitApplication");
	}

	public void ShowDialog(string content) {//내용을 입력해서 띄워주는 다이얼로그
		activity.Call("showDialog", string.Empty + content);
	}

	public void	dismissDialog() {//oncreate에서 사용하는 ondismiss와 같은 기능
		activity.Call("dismissDialog");
	}

	//공격건물 및 자원건물 생성 및 버튼하나가 있는 다이얼로그
	public void showDialogCustomOneButton(string content) {//공격건물 및 자원건물 생성 및 버튼하나가 있는 다이얼로그
		activity.Call("showDialogCustomOneButton", string.Empty + content);
	}

	public void showDialogCustomOneButton01(string content, string sort) {//보급기지 생성 및 버튼하나가 있는 다이얼로그
		// Passes two strings, so the Java method must accept a (String, String) signature.
		activity.Call("showDialogCustomOneButton01", string.Empty + content,string.Empty+sort);
	}

	public void showDialogCustomOneButtonEX() {//최종미션(validate2)완료지점 다이얼로그
		// Calls the same Java method as showDialogCustomOneButton but always with
		// GameVar.soldier_limit_text, and without the empty-string prefix.
		activity.Call("showDialogCustomOneButton", GameVar.soldier_limit_text);
	}

	public void showToast(string content) {
		activity.Call("showToast", string.Empty + content);
	}

	public void showInputDialog(string content) {
		activity.Call("showInputDialog", string.Empty + content);
	}

	public void showBigDialog(string title, string content) {//타이틀과 내용이 있는 다이얼로그
		activity.Call("showBigDialog", string.Empty + title, string.Empty + content);
	}

	//광물업그레이드 및 도발기 제작 다이얼로그
	public void showChoiceDialog(string content, string sort) {//광물업그레이드 및 도발기 제작 다이얼로그
		activity.Call("showChoiceDialog", string.Empty + content, string.Empty + sort);
	}

	public void showMenuDialog(string content, string sort) {//공격건물 및 자원건물
		activity.Call("showMenuDialog", string.Empty + content, string.Empty + sort);
	}
	//최종지점
	public void showMenuDialog01(string content) {
		activity.Call("showMenuDialog01", string.Empty + content);
	}
	public void showMenuDialog_Barrack(string content, string sort, GameObject _obj) {//병영
		// Must be stored before the Java call so that showMenuDialogResult_Barrack has a target
		// when the result comes back; the other building variants below follow the same order.
		obj = _obj;
		activity.Call("showMenuDialog_Barrack", string.Empty + content, string.Empty + sort);
	}

	public void showMenuDialog_Engineering(string content, string sort, GameObject _obj) {//연구소
		obj = _obj;
		activity.Call("showMenuDialog_Engineering", string.Empty + content, string.Empty + sort);
	}

	public void showMenuDialog_Academy(string content, string sort, GameObject _obj) {//아카데미
		obj = _obj;
		activity.Call("showMenuDialog_Academy", string.Empty + content, string.Empty + sort);
	}

	public void showMenuDialog_Armery(string content, string sort, GameObject _obj) {//병기고
		obj = _obj;
		activity.Call("showMenuDialog_Armery", string.Empty + content, string.Empty + sort);
	}

	public void showMenuDialog_Science(string content, string sort, GameObject _obj) {//과학지원
		obj = _obj;
		activity.Call("showMenuDialog_Science", string.Empty + content, string.Empty + sort);
	}

	public void showMenuDialog_Factory(string content, string sort, GameObject _obj) {//팩토리
		obj = _obj;
		activity.Call("showMenuDialog_Factory", string.Empty + content, string.Empty + sort);
	}

	public void showMenuDialog_Tutorial(string content) {//튜토리얼
		activity.Call("showMenuDialog_Tutorial", string.Empty + content);
	}

	public void checkNetwork() {//네트워크 연결상대 체크
		activity.Call("checkNetwork");
	}
	public void showEditTextDialog()
	{//텍스트 에딧 다이얼로그
		activity.Call("showEditTextDialog");
	}
	//------- 인앱결제 시 호출하는 public 메소드 구현 ------------//

	void PurchaseOk(string ItemID) {// 상품 구매 성공
		// Every branch below compares against this field with Equals, so a null ItemID throws here
		// before any reward is granted.
		purchaseOkItemID = ItemID;//상품명 확인용


		// Each matching branch adds its rewards to GameVar, loads the noti_popup_ctr prefab from
		// Resources, instantiates it at a fixed position and passes the product's text to
		// CtrNotiPopUp. For example, "product02" raises Mineral by 80000 and Gas by 30000 before
		// the popup appears. An ID that matches no branch grants nothing.
		if (purchaseOkItemID.Equals("product01")) {//염기서열 슈퍼히어로 1만원
			GameVar.Mineral += 15000;
			GameVar.Gas += 5000;
			GameObject Go = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
			GameObject go = (GameObject)Instantiate(Go, new Vector3(259, 352, -150), Quaternion.identity);
			CtrNotiPopUp ctr = go.GetComponent<CtrNotiPopUp>();
			ctr.OnNotiPopUp(GameVar.product01);
		}

		if (purchaseOkItemID.Equals("product02")) {//염기서열 슈퍼히어로 3만원
			GameVar.Mineral += 80000;
			GameVar.Gas += 30000;
			GameObject Go = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
			GameObject go = (GameObject)Instantiate(Go, new Vector3(259, 352, -150), Quaternion.identity);
			CtrNotiPopUp ctr = go.GetComponent<CtrNotiPopUp>();
			ctr.OnNotiPopUp(GameVar.product02);
		}

		if (purchaseOkItemID.Equals("product04")) {//광고 없애
			GameVar.ads_hide = true;
			GameObject Go = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
			GameObject go = (GameObject)Instantiate(Go, new Vector3(259, 352, -150), Quaternion.identity);
			CtrNotiPopUp ctr = go.GetComponent<CtrNotiPopUp>();
			ctr.OnNotiPopUp(GameVar.product04);
		}

		if (purchaseOkItemID.Equals("product05")) {//미사일 3개 5000원
			GameVar.Lock_Amount += 50;
			GameVar.Storm_Amount += 50;
			GameVar.Nuclear_Amount += 50;
			GameObject Go = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
			GameObject go = (GameObject)Instantiate(Go, new Vector3(259, 352, -150), Quaternion.identity);
			CtrNotiPopUp ctr = go.GetComponent<CtrNotiPopUp>();
			ctr.OnNotiPopUp(GameVar.product05);
		}

		if (purchaseOkItemID.Equals("product06")) {//미사일 3개 10000원
			GameVar.Lock_Amount += 100;
			GameVar.Storm_Amount += 100;
			GameVar.Nuclear_Amount += 100;
			GameObject Go = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
			GameObject go = (GameObject)Instantiate(Go, new Vector3(259, 352, -150), Quaternion.identity);
			CtrNotiPopUp ctr = go.GetComponent<CtrNotiPopUp>();
			ctr.OnNotiPopUp(GameVar.product06);
		}

		if (purchaseOkItemID.Equals("product07")) {//미사일 3개 50000원
			GameVar.Lock_Amount += 500;
			GameVar.Storm_Amount += 500;
			GameVar.Nuclear_Amount += 500;
			GameObject Go = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
			GameObject go = (GameObject)Instantiate(Go, new Vector3(259, 352, -150), Quaternion.identity);
			CtrNotiPopUp ctr = go.GetComponent<CtrNotiPopUp>();
			ctr.OnNotiPopUp(GameVar.product07);
		}

		if (purchaseOkItemID.Equals("product08")) {//자원 10000원
			GameVar.Elf += 50;
			GameObject Go = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
			GameObject go = (GameObject)Instantiate(Go, new Vector3(259, 352, -150), Quaternion.identity);
			CtrNotiPopUp ctr = go.GetComponent<CtrNotiPopUp>();
			ctr.OnNotiPopUp(GameVar.product08);
		}

		// Runs for every ID, including ones that granted nothing, so the rewards added above are
		// persisted right away.
		GameVar.Save();
	}

	void PurchaseCancel(string ItemID) {// 아이템 구매 실패
		//아이템 구매 실패 함수 구현
		purchaseCancelItemID = ItemID;//상품명 확인용
	}

	//-------- 안드로이드 명령 실행 후 호출되는 메소드 구현(Callback) ----------//

	private void PurchaseResult(string result) {//인앱시 결과 확인 펑션
		// Only "ok" and "cancel" change state; any other result string is ignored.
		if ("ok" == result) {
			purchaseOk = true;
		} else if ("cancel" == result) {
			purchaseCancel = true;
		}
	}

	private void ApplicationQuit(string message) {//종료하면 게임을 종료하는게아니라 save 및 load함수를 하면서 메뉴씬으로 로딩한다.
		// Only the message "1" saves and returns to MenuScene; any other message leaves the game
		// running unchanged.
		if (message == "1") {
			//종료=> save 및 load

			GameVar.Save();
			Application.LoadLevel("MenuScene");
		}
	}

	//LOG 확인
	private void LabelLog(string message) {
		androidLog = "Log : " + message;
	}

	//광물 업그레이드 및 도발기 결과 확인
	//도발기 제작 start
	private void showChoiceDialogResult(string sort) {
		if (sort == "1") {

			// Example: with Mineral at 5200, the upgrade leaves 200 and sets MineralSort to 2;
			// with 4999 only the not-enough toast is shown and nothing is spent.
			if (GameVar.Mineral >= 5000) {
				GameVar.Mineral -= 5000;
				GameVar.MineralSort = 2;

				// Looks up the MenuManager object by name on every call, so that object must exist
				// in the current scene.
				GameObject.Find("MenuManager").GetComponent<MenuManager>().SetMineral01();

				showToast(GameVar.purchase_complete_text);

			} else {
				showToast(GameVar.not_enough_resources_text);
			}
		}

		if (sort == "2") {//도발기 제작

			// Both resources must be sufficient; for example, Mineral 1200 and Gas 150 become 200
			// and 50, and Thunder rises by 100.
			if (GameVar.Mineral >= 1000 && GameVar.Gas >= 100) {
				GameVar.Mineral -= 1000;
				GameVar.Gas -= 100;
				GameVar.Thunder += 100;

				showToast(GameVar.purchase_complete_text);

			} else {
				showToast(GameVar.not_enough_resources_text);
			}
		}

		// Saves after every call, including failed purchases and unknown sort values.
		GameVar.Save();
	}
	//도발기 제작 end

	//건설하려고 하는 건물버튼에 대한 콜백 결과
	private void showMenuDialogResult(string sort) {
		// Sorts "0" through "7" each check a built flag or array element and show a limit dialog
		// if it is set; any other sort value is sent straight to BuildCunstucture with no check.
		if (sort == "0") {//보급기지 건설(1개생성제한).
			if (GameVar.Supply[15]) {
				showDialogCustomOneButton(GameVar.supply_limit_text);

			} else {
				GameObject.Find("MenuManager").GetComponent<MenuManager>().BuildCunstucture(sort);
			}
		}

		else if (sort == "1") {//병영(1개생성제한).
			if (GameVar.Barrack[3]) {
				showDialogCustomOneButton(GameVar.barrack_limit_text);

			} else {
				GameObject.Find("MenuManager").GetComponent<MenuManager>().BuildCunstucture(sort);
			}
		}

		else if (sort == "2") {//연구소(1개생성제한).
			if (GameVar.EngineeringBay) {
				showDialogCustomOneButton(GameVar.single_building_limit_text);

			} else {
				GameObject.Find("MenuManager").GetComponent<MenuManager>().BuildCunstucture(sort);
			}
		}

		else if (sort == "3") {//정제소(1개생성제한).
			if (GameVar.GasBuilding) {
				showDialogCustomOneButton(GameVar.single_building_limit_text);

			} else {
				GameObject.Find("MenuManager").GetComponent<MenuManager>().BuildCunstucture(sort);
			}
		}

		else if (sort == "4") {//아카데미(1개생성제한).
			if (GameVar.Academy) {
				showDialogCustomOneButton(GameVar.single_building_limit_text);

			} else {
				GameObject.Find("MenuManager").GetComponent<MenuManager>().BuildCunstucture(sort);
			}
		}

		else if (sort == "5") {//팩토리(1개생성제한).
			if (GameVar.Factory[1]) {
				showDialogCustomOneButton(GameVar.factory_limit_text);

			} else {
				GameObject.Find("MenuManager").GetComponent<MenuManager>().BuildCunstucture(sort);
			}
		}

		else if (sort == "6") {//병기고(1개생성제한).
			if (GameVar.Armery) {
				showDialogCustomOneButton(GameVar.single_building_limit_text);

			} else {
				GameObject.Find("MenuManager").GetComponent<MenuManager>().BuildCunstucture(sort);
			}
		}

		else if (sort == "7") {//과학보급기지(1개생성제한).
			if (GameVar.Science) {
				showDialogCustomOneButton(GameVar.single_building_limit_text);

			} else {
				GameObject.Find("MenuManager").GetComponent<MenuManager>().BuildCunstucture(sort);
			}

		} else {
			GameObject.Find("MenuManager").GetComponent<MenuManager>().BuildCunstucture(sort);
		}
	}
	//맨처음 시작하는 곳
	//병영 start
	private void showMenuDialogResult_Barrack(string sort) {
		// Resources are checked before population; only if both checks pass are they deducted, the
		// population raised and the timer started on obj.
		if (sort == "0") {//마린 생산
			if (GameVar.Mineral >= 50) {
				// Population check example: with TotalPupul 10 and Population 9, a marine (cost 1)
				// fits because 10 >= 10, while a 2-slot unit needs 11 and gets the full-population
				// dialog.
				if (GameVar.TotalPupul >= GameVar.Population + 1) {
					GameVar.Mineral -= 50;
					GameVar.Population += 1;

					obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.marine_job);

				} else {
					showDialogCustomOneButton(GameVar.full_population_text);
				}

			} else {
				// A resource shortage plays a sound through MenuManager instead of showing a
				// dialog.
				GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
			}
		}

		if (sort == "1") {//저격병 생산
			if (GameVar.Mineral >= 200 && GameVar.Gas >= 100) {
				if (GameVar.TotalPupul >= GameVar.Population + 2) {
					GameVar.Mineral -= 200;
					GameVar.Gas -= 100;
					GameVar.Population += 2;

					obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.ninja_job);

				} else {
					showDialogCustomOneButton(GameVar.full_population_text);
				}

			} else {
				GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
			}
		}

		if (sort == "2") {//아크로 스콜피온 생산
			if (GameVar.Mineral >= 200 && GameVar.Gas >= 100) {
				if (GameVar.TotalPupul >= GameVar.Population + 2) {
					GameVar.Mineral -= 200;
					GameVar.Gas -= 100;
					GameVar.Population += 2;

					obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.ghost_job);

				} else {
					showDialogCustomOneButton(GameVar.full_population_text);
				}

			} else {
				GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
			}
		}

		if (sort == "3") {//화염방사병 생산
			if (GameVar.Mineral >= 200 && GameVar.Gas >= 100) {
				if (GameVar.TotalPupul >= GameVar.Population + 2) {
					GameVar.Mineral -= 200;
					GameVar.Gas -= 100;
					GameVar.Population += 2;

					obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.templer_job);

				} else {
					showDialogCustomOneButton(GameVar.full_population_text);
				}

			} else {
				GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
			}
		}
	}
	//병영 end

	//'맨 처음 시작하는 곳' -> "showMenuDialogResult_Engineering";
	//연구소 start
	private void showMenuDialogResult_Engineering(string sort) {//P9 미션까지 클리어해야 함
		// Neither upgrade is available until P9_Clear is set; otherwise only a toast is shown.
		if (GameVar.P9_Clear) {

			if (sort == "0") {//라이브 유닛 
				if (GameVar.Mineral >= 1500 && GameVar.Gas >= 500) {
					// The upgrade level is capped at 3. Resources are checked first, so at level 3
					// with too few resources the player hears the not-enough sound rather than
					// seeing the full toast. Nothing here raises the level.
					if (GameVar.LiveUnit_Opence_Upgrade >= 3) {
						showToast(GameVar.live_offence_full_text);

					} else {
						GameVar.Mineral -= 1500;
						GameVar.Gas -= 500;

						obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.live_offence_job);
					}

				} else {
					GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
				}
			}

			//정보처리 지원 -> 라이브 유닛 지원
			if (sort == "1") {//라이브 유닛.
				if (GameVar.Mineral >= 1500 && GameVar.Gas >= 500) {
					// Same flow as sort "0", but it uses the defence level and the defence job.
					if (GameVar.LiveUnit_Depence_Upgrade >= 3) {
						showToast(GameVar.live_defence_full_text);

					} else {
						GameVar.Mineral -= 1500;
						GameVar.Gas -= 500;

						obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.live_defence_job);
					}

				} else {
					GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
				}
			}

		} else {
			showToast(GameVar.p9_required_text);
		}

	}
	//연구소 end

	//'맨 처음 시작하는 곳' -> "showMenuDialogResult_Academy";
	//아카데미 start
	private void showMenuDialogResult_Academy(string sort) {
		if (sort == "0") {//스팀펑크 포병
			// This one-time upgrade is blocked once SteamPec_Upgrade is true. That flag is checked
			// before resources, so a finished upgrade always gives the done toast.
			if (GameVar.SteamPec_Upgrade == false) {
				if (GameVar.Mineral >= 500 && GameVar.Gas >= 200) {
					GameVar.Mineral -= 500;
					GameVar.Gas -= 200;

					obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.endorphin_job);

				} else {
					GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
				}

			} else {
				showToast(GameVar.endorphin_done_text);
			}
		}

		if (sort == "1") {//정보처리 분석가
			// Has no cap or prerequisite; it can be repeated as long as Mineral and Gas suffice.
			if (GameVar.Mineral >= 200 && GameVar.Gas >= 100) {
				GameVar.Mineral -= 200;
				GameVar.Gas -= 100;

				obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.storm_job);

			} else {
				GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
			}
		}
	}
	//아카데미 end

	//'맨 처음 시작하는 곳' -> "showMenuDialogResult_Armery";
	//병기고 start
	private void showMenuDialogResult_Armery(string sort) {//P9 모두 클리어 해야 함
		// Same structure as the Engineering handler: gated on P9_Clear, checks resources, then
		// caps each level at 3.
		if (GameVar.P9_Clear) {

			if (sort == "0") {//철갑 제작
				if (GameVar.Mineral >= 1500 && GameVar.Gas >= 500) {
					if (GameVar.IronUnit_Opence_Upgrade >= 3) {
						showToast(GameVar.iron_offence_full_text);

					} else {
						GameVar.Mineral -= 1500;
						GameVar.Gas -= 500;

						obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.iron_offence_job);
					}

				} else {
					GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
				}
			}

			if (sort == "1") {//철갑 제작
				if (GameVar.Mineral >= 1500 && GameVar.Gas >= 500) {
					// The defence branch checks IronUnit_Depence_Upgrade, while the sort "0"
					// branch checks the offence level.
					if (GameVar.IronUnit_Depence_Upgrade >= 3) {
						showToast(GameVar.iron_defence_full_text);

					} else {
						GameVar.Mineral -= 1500;
						GameVar.Gas -= 500;

						obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.iron_defence_job);
					}

				} else {
					GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
				}
			}

		} else {
			showToast(GameVar.p9_required_text);
		}

	}
	//병기고 end

	//'맨 처음 시작하는 곳' -> "showMenuDialogResult_Science";
	//과학 지원병영 start
	private void showMenuDialogResult_Science(string sort) {
		if (sort == "0") {//우주복

			// Neither Science job has a cap; each call spends 200 Mineral and 100 Gas if
			// available.
			if (GameVar.Mineral >= 200 && GameVar.Gas >= 100) {
				GameVar.Mineral -= 200;
				GameVar.Gas -= 100;

				obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.lockdown_job);

			} else {
				GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
			}
		}

		if (sort == "1") {//최종 과정

			if (GameVar.Mineral >= 200 && GameVar.Gas >= 100) {
				GameVar.Mineral -= 200;
				GameVar.Gas -= 100;

				obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.nuclear_job);

			} else {
				GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
			}
		}
	}
	//과학 지원병영 end

	//'맨 처음 시작하는 곳' -> "showMenuDialogResult_Factory";
	//팩토리 start
	private void showMenuDialogResult_Factory(string sort) {
		if (sort == "0") {//라이트닝 암 
			if (GameVar.Mineral >= 200 && GameVar.Gas >= 150) {
				// Both Factory units cost 200 Mineral, 150 Gas and 2 population slots, checked in
				// the same order as the Barrack units.
				if (GameVar.TotalPupul >= GameVar.Population + 2) {
					GameVar.Mineral -= 200;
					GameVar.Gas -= 150;
					GameVar.Population += 2;

					obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.tank_job);

				} else {
					showDialogCustomOneButton(GameVar.full_population_text);
				}

			} else {
				GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
			}
		}

		if (sort == "1") {//사이버 블래스터
			if (GameVar.Mineral >= 200 && GameVar.Gas >= 150) {
				if (GameVar.TotalPupul >= GameVar.Population + 2) {
					GameVar.Mineral -= 200;
					GameVar.Gas -= 150;
					GameVar.Population += 2;

					obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.goliath_job);

				} else {
					showDialogCustomOneButton(GameVar.full_population_text);
				}

			} else {
				GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
			}
		}
	}
	//팩토리 end

	//'맨 처음 시작하는 곳' -> "showMenuDialogResult_Tutorial";
	//튜토리얼 지역 선정 start
	private void showMenuDialogResult_Tutorial(string sort) {
		//마지막 준비단계
		GameVar.Save();
		// Each sort selects one tutorial stage: "0" through "3" set EnterPlanet to 15 through 18
		// and load the shared scene example1. For example, sort "2" sets EnterPlanet to 17, unless
		// Tutorial03 is already set, in which case only the done toast appears.
		if (sort == "0") {
			if (!GameVar.Tutorial01) {
				showToast(GameVar.tutorial_loading_text);
				GameVar.EnterPlanet = 15;
				Application.LoadLevel("example1");
			} else {
				showToast(GameVar.tutorial_done_text);
			}
		}

		if (sort == "1") {
			if (!GameVar.Tutorial02) {
				showToast(GameVar.tutorial_loading_text);
				GameVar.EnterPlanet = 16;
				Application.LoadLevel("example1");
			} else {
				showToast(GameVar.tutorial_done_text);
			}
		}
		if (sort == "2") {
			if (!GameVar.Tutorial03) {
				showToast(GameVar.tutorial_loading_text);
				GameVar.EnterPlanet = 17;
				Application.LoadLevel("example1");
			} else {
				showToast(GameVar.tutorial_done_text);
			}
		}
		if (sort == "3") {
			if (!GameVar.Tutorial04) {
				showToast(GameVar.tutorial_loading_text);
				GameVar.EnterPlanet = 18;
				Application.LoadLevel("example1");
			} else {
				showToast(GameVar.tutorial_done_text);
			}
		}
	}
	//튜토리얼 지역 선정 end

	//마지막 미션 완료 후 떠오르는 다이어로그
	private void showOneButtonDialogResult01(string sort) {

		// Rewards are added before the LoadLevel call, and the Save at the end of the method still
		// runs after each of these branches, so the rewards are persisted.
		if (sort == "1") {//초거대 에일리언 엘리트가 출현
			//show 최종미션 clear 다이얼로그
			GameVar.Mineral += 500;
			GameVar.Gas += 250;
			GameVar.Thunder += 100;

			Application.LoadLevel("MenuScene");
		}

		// Sorts "2" and "7" return to the menu without any reward; an unrecognised sort only
		// saves.
		if (sort == "2") {
			Application.LoadLevel("MenuScene");
		}

		// Sorts "3" through "6" give the same reward: 100 Mineral and 20 Thunder.
		if (sort == "3") {
			GameVar.Mineral += 100;
			GameVar.Thunder += 20;

			Application.LoadLevel("MenuScene");
		}

		if (sort == "4") {
			GameVar.Mineral += 100;
			GameVar.Thunder += 20;

			Application.LoadLevel("MenuScene");
		}

		if (sort == "5") {
			GameVar.Mineral += 100;
			GameVar.Thunder += 20;

			Application.LoadLevel("MenuScene");
		}


		if (sort == "6") {
			GameVar.Mineral += 100;
			GameVar.Thunder += 20;

			Application.LoadLevel("MenuScene");
		}

		if (sort == "7") {
			Application.LoadLevel("MenuScene");
		}
		// 팝업 모든 popup에 save 넣는다
		GameVar.Save();
	}

	//네트워크 연결 확인
	private void checkNetworkResult(string isNetWork) {
		// The parameter shadows the field, so this. is needed; the string is stored without
		// parsing.
		this.isNetWork = isNetWork;
	}

	//-------- 싱글턴 구현 -------//

	public static AndroidManager Instance {//싱글턴.
		// If none is cached, the getter first searches the scene for an existing component and
		// creates a new GameObject only if none is found. AddComponent runs Awake on the new
		// component, so activity is fetched there too.
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(AndroidManager)) as AndroidManager;

				if (_instance == null) {
					_instance = new GameObject("AndroidManager").AddComponent<AndroidManager>();
				}
			}
			return _instance;
		}
	}

}
