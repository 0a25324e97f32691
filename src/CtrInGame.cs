/*
 * Drives the pre-battle screen. Start picks one of two layouts from GameVar.EnterPlanet: a value
 * of 0 shows the ready button, the nara panel and the PvP text, and any other value shows the
 * battle button and hides the text and background. OnReadyButton is a coroutine that runs the
 * ready sequence. It raises GameVar.BATTE_READY, shows a timed sync message, switches on the
 * stored PvP units, then plays a three-step countdown and raises GameVar.BATTE_START. Other code
 * reads these two flags to know where the match stands.
 */
using UnityEngine;
using System.Collections;

public class CtrInGame : MonoBehaviour {
	
	public GameObject aReadyButton;
	public GameObject aBattleButton;
	public GameObject aReadyNum;
	public TextMesh aDiscriptPvP_txt01;
	public tk2dSprite aBg;
	public AudioClip audioClipTime;
	public GameObject aNaras;
	
	void Start () 
	{
		// Only the EnterPlanet == 0 branch turns aNaras on; the other branch leaves it in whatever
		// state the scene gave it.
		if( GameVar.EnterPlanet == 0)
		{
			aReadyButton.SetActive(true);
			aBattleButton.SetActive(false);
			aNaras.SetActive(true);
			aDiscriptPvP_txt01.renderer.enabled = true;
		}
		else
		{
			aReadyButton.SetActive(false);
			aBattleButton.SetActive(true);
			aDiscriptPvP_txt01.renderer.enabled = false;
			aBg.renderer.enabled = false;
		}
	}
	
	IEnumerator OnReadyButton()
	{
		// This is set before any wait, so BATTE_READY is already true for the whole sync delay.
		GameVar.BATTE_READY = true;
		aDiscriptPvP_txt01.text = "Synchronization.. wait..";
		aReadyButton.SetActive(false);
		// Random.Range with float bounds returns a value from 2.7 to 4.5. With the fixed waits
		// below, the whole sequence takes about 13.7 to 15.5 seconds before BATTE_START is set.
		yield return new WaitForSeconds(Random.Range(2.7f,4.5f));
		
		aDiscriptPvP_txt01.text = "complete Synchronization";
		yield return new WaitForSeconds(2.0f);
		
		aDiscriptPvP_txt01.renderer.enabled = false;
		aBg.renderer.enabled = false;
		
		// Indices 0 to 24 are read, so GameVar.PVP_Unit_obj must hold at least 25 slots. Empty
		// slots are skipped by the null checks.
		if( GameVar.PVP_Unit_obj[0] != null )
		{
			GameVar.PVP_Unit_obj[0].SetActive(true);	
		}
		
		if( GameVar.PVP_Unit_obj[1] != null )
		{
			GameVar.PVP_Unit_obj[1].SetActive(true);	
		}
		
		if( GameVar.PVP_Unit_obj[2] != null )
		{
			GameVar.PVP_Unit_obj[2].SetActive(true);	
		}
		
		if( GameVar.PVP_Unit_obj[3] != null )
		{
			GameVar.PVP_Unit_obj[3].SetActive(true);	
		}
		
		if( GameVar.PVP_Unit_obj[4] != null )
		{
			GameVar.PVP_Unit_obj[4].SetActive(true);	
		}
		
		if( GameVar.PVP_Unit_obj[5] != null )
		{
			GameVar.PVP_Unit_obj[5].SetActive(true);	
		}
		if( GameVar.PVP_Unit_obj[6] != null )
		{
			GameVar.PVP_Unit_obj[6].SetActive(true);	
		}
		if( GameVar.PVP_Unit_obj[7] != null )
		{
			GameVar.PVP_Unit_obj[7].SetActive(true);	
		}
		if( GameVar.PVP_Unit_obj[8] != null )
		{
			GameVar.PVP_Unit_obj[8].SetActive(true);	
		}
		if( GameVar.PVP_Unit_obj[9] != null )
		{
			GameVar.PVP_Unit_obj[9].SetActive(true);	
		}
		
		if( GameVar.PVP_Unit_obj[10] != null )
		{
			GameVar.PVP_Unit_obj[10].SetActive(true);	
		}
		
		if( GameVar.PVP_Unit_obj[11] != null )
		{
			GameVar.PVP_Unit_obj[11].SetActive(true);	
		}
		
		if( GameVar.PVP_Unit_obj[12] != null )
		{
			GameVar.PVP_Unit_obj[12].SetActive(true);	
		}
		
		if( GameVar.PVP_Unit_obj[13] != null )
		{
			GameVar.PVP_Unit_obj[13].SetActive(true);	
		}
		
		if( GameVar.PVP_Unit_obj[14] != null )
		{
			GameVar.PVP_Unit_obj[14].SetActive(true);	
		}
		if( GameVar.PVP_Unit_obj[15] != null )
		{
			GameVar.PVP_Unit_obj[15].SetActive(true);	
		}
		if( GameVar.PVP_Unit_obj[16] != null )
		{
			GameVar.PVP_Unit_obj[16].SetActive(true);	
		}
		if( GameVar.PVP_Unit_obj[17] != null )
		{
			GameVar.PVP_Unit_obj[17].SetActive(true);	
		}
		if( GameVar.PVP_Unit_obj[18] != null )
		{
			GameVar.PVP_Unit_obj[18].SetActive(true);	
		}
		
		if( GameVar.PVP_Unit_obj[19] != null )
		{
			GameVar.PVP_Unit_obj[19].SetActive(true);	
		}
		
		if( GameVar.PVP_Unit_obj[20] != null )
		{
			GameVar.PVP_Unit_obj[20].SetActive(true);	
		}
		
		if( GameVar.PVP_Unit_obj[21] != null )
		{
			GameVar.PVP_Unit_obj[21].SetActive(true);	
		}
		
		if( GameVar.PVP_Unit_obj[22] != null )
		{
			GameVar.PVP_Unit_obj[22].SetActive(true);	
		}
		
		if( GameVar.PVP_Unit_obj[23] != null )
		{
			GameVar.PVP_Unit_obj[23].SetActive(true);	
		}
		if( GameVar.PVP_Unit_obj[24] != null )
		{
			GameVar.PVP_Unit_obj[24].SetActive(true);	
		}
		
		if( GameVar.PVP_DElf != null )
		{
			GameVar.PVP_DElf.SetActive(true);	
		}
		
		yield return new WaitForSeconds(4.5f);
		
		// The first digit shown is whatever num_img already holds; only the later steps set the
		// sprites "2" and "1", each with the same tick sound.
		aReadyNum.SetActive(true);
		audio.PlayOneShot(audioClipTime);
		yield return new WaitForSeconds(1.5f);
		
		aReadyNum.transform.FindChild("num_img").gameObject.GetComponent<tk2dSprite>().SetSprite("2");
		audio.PlayOneShot(audioClipTime);
		
		yield return new WaitForSeconds(1.5f);
		
		aReadyNum.transform.FindChild("num_img").gameObject.GetComponent<tk2dSprite>().SetSprite("1");
		audio.PlayOneShot(audioClipTime);
		
		yield return new WaitForSeconds(1.5f);
		
		aReadyNum.SetActive(false);
		aNaras.SetActive(false);
		
		GameVar.BATTE_START = true;
	}
}
