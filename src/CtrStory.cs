/*
 * Runs a two-stage tutorial that advances on button presses. OnNextButton steps through the story
 * lines shown on aStoryTxt. On the eighth press it swaps aTutorialObj for aDiscObj and resets the
 * step counter. OnDiscriptNextButton then reuses that same counter: each press shows the next
 * description on aDiscriptTxt and moves the highlighted hand object to match it. On its twelfth
 * press the description panel is hidden and this whole object is destroyed.
 */
using UnityEngine;

public class CtrStory : MonoBehaviour {

	public TextMesh aStoryTxt;
	public GameObject aTutorialObj;
	public GameObject aDiscObj;
	public TextMesh aDiscriptTxt;
	public GameObject aHandObj01;
	public GameObject aHandObj02;
	public GameObject aHandObj03;
	public GameObject aHandObj04;
	public GameObject aHandObj05;
	public GameObject aHandObj06;
	public GameObject aHandObj07;
	public GameObject aHandObj08;
	public GameObject aHandObj09;
	public GameObject aHandObj10;
	public GameObject aHandObj11;
	public GameObject aHandObj12;
	
	/// <summary>
	/// Step counter shared by both stages. Each handler increments it before choosing a case, so
	/// the first press of a stage lands on case 1.
	/// </summary>
	private int order;
	
	private Vector3 temp;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnNextButton(){
		order++;
		switch(order) {
		case(1):
			aStoryTxt.text = "All you guys who finished training..\nI will give the mission.";
			break;
		case(2):
			aStoryTxt.text = "Many things happened while you are training.\nWe destroy the aliens and brought peace\n and there is no war anymore.";
			break;
		case(3):
			aStoryTxt.text = "But Peace did not last long!\nIt was state of war again because rebel raise the coup.";
			break;
		case(4):
			aStoryTxt.text = "So We decide to put you guys on the war.";
			break;
		case(5):
			aStoryTxt.text = "Marin! Tank! Ninja! Hulk machine! Dark ghost! Wizard!";
			break;
		case(6):
			aStoryTxt.text = "I will give glory to you to save our planet.";
			break;
		case(7):
			aStoryTxt.text = "I will explain how to proceed!";
			break;
		case(8):
			aTutorialObj.SetActive(false);
			aDiscObj.SetActive(true);
			// Resetting here lets the description stage start at step 1 rather than continuing
			// from 9.
			order = 0;
			break;
		}
	}
	
	public void OnDiscriptNextButton(){
		order++;
		// Runs before the switch, so the hand and its text change on the same press. At step 3,
		// for example, only aHandObj04 is active.
		Set_HandObject(order);
		switch(order) {
		case(1):
			aDiscriptTxt.text = "this is mineral. \nIn order to produce unit or facilities,\nyou must hava resouces.\n Touch the mineral\nthen you get mineral.\nsometime you can see the booster\nbeside mineral.\nTouch Booster!\ncan collect mineral automatically.";
			break;
		case(2):
			aDiscriptTxt.text = "this is own thunder.\n press the thunder button\nbeside the facility.\nIt is possible to reduce the production time.";
			break;
		case(3):
			aDiscriptTxt.text = "this is own mineral.";
			break;
		case(4):
			aDiscriptTxt.text = "this is own gas.";
			break;
		case(5):
			aDiscriptTxt.text = "When you press this button, \nyou cant build facilities.\nhigh tech need high facility!";
			break;
		case(6):
			aDiscriptTxt.text = "this is battle field.\nAre you ready?\nstory mode! mulity play!\nyou can choose!";
			break;
		case(7):
			aDiscriptTxt.text = "this is store..\nthere is many thing help you.";
			break;
		case(8):
			aDiscriptTxt.text = "this is ranking system.\nMake Competition with people\nall over the world.";
			break;
		case(9):
			aDiscriptTxt.text = "Unit deck..\nIt displays the units currently have.\nIf you wanna see more unit information,\ntouch!!.";
			break;
		case(10):
			aDiscriptTxt.text = "Instructions..\nIt explains the building or unit info.";
			break;
		case(11):
			aDiscriptTxt.text = "Free reward..\nIf you see the ads,\nyou get mineral and gas for reward.";
			break;
		case(12):
			// At step 12 Set_HandObject has already run with a value that no hand matches, so
			// every hand is hidden when the panel closes.
			order = 0;
			aDiscObj.SetActive(false);
			Destroy(this.gameObject);
			break;
		}
	}
	
	/// <summary>
	/// Activates the hand whose number is one more than a and deactivates the other eleven. Any
	/// value outside 0 to 11 hides all twelve.
	/// </summary>
	private void Set_HandObject(int a){
		aHandObj01.SetActive(a == 0);
		aHandObj02.SetActive(a == 1);
		aHandObj03.SetActive(a == 2);
		aHandObj04.SetActive(a == 3);
		aHandObj05.SetActive(a == 4);
		aHandObj06.SetActive(a == 5);
		aHandObj07.SetActive(a == 6);
		aHandObj08.SetActive(a == 7);
		aHandObj09.SetActive(a == 8);
		aHandObj10.SetActive(a == 9);
		aHandObj11.SetActive(a == 10);
		aHandObj12.SetActive(a == 11);
	}
}
