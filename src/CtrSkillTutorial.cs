/*
 * Shows tutorial lines one after another from a coroutine Start. The waits add up, so the lines
 * appear at 5, 10, 18.5, 23.5, 30.5 and 34.5 seconds, and the last one stays.
 */
using UnityEngine;
using System.Collections;

public class CtrSkillTutorial : MonoBehaviour {
	
	public TextMesh aStoryTxt;
	public GameObject aTutorialObj;
	public GameObject aNextButton;
	
	private int order;
	
	IEnumerator Start()
	{
		// The next button is hidden at the start, and nothing in this class shows it again.
		aNextButton.SetActive(false);
		
		yield return new WaitForSeconds(5.0f);
		aStoryTxt.text = "I teach you techniques of unit.\nwe don't have much time so teach you once. Make focus!";
		
		yield return new WaitForSeconds(5.0f);
		aStoryTxt.text = "select my unit on right unit deck.\nand touch the terrain for Arrangement.\ndo it!";
		
		
		yield return new WaitForSeconds(8.5f);
		aStoryTxt.text = "after all arrangement, press combat button on the bottom left.\nthen start battle automatically.";
	
		yield return new WaitForSeconds( 5.0f);
		aStoryTxt.text = "touch my unit on battle\nyou see skill button?";

		yield return new WaitForSeconds(7.0f);
		aStoryTxt.text = "press skiil button and use skill to enemy.. \nwow It is thrilling.";

		yield return new WaitForSeconds(  4.0f);
		aStoryTxt.text = "then please destroy the castle in front of you!!";

		
	}
}
