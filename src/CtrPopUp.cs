/*
 * Unit info panel: OnNormalPopup fills the text for one unit key and opens the "normal" child, and
 * OnCloseButton hides it. GameVar.isPopUp acts as a lock shared with the other popups. It is set
 * when this panel opens and cleared 0.2 seconds after it closes.
 */
using UnityEngine;
using System.Collections;

public class CtrPopUp : MonoBehaviour 
{
	
	GameObject aNormalPopup;
	
	public TextMesh content;
	void Start () 
	{
		aNormalPopup = gameObject.transform.FindChild("normal").gameObject;
	}

	public void OnNormalPopup(string param)
	{
		// Any call made while some popup has isPopUp set is ignored, including calls during the
		// 0.2 second tail after a close.
		if( GameVar.isPopUp == false)
		{
			aNormalPopup.SetActive(true);
			GameVar.isPopUp = true;
			GameVar.ReSetMyUpgrade();
			
			// The key must equal one of six names exactly. Any other value still opens the panel
			// but leaves content showing its previous text, and a null param throws here.
			if( param.Equals("marin"))
			{
				// Power comes from the GameVar values that ReSetMyUpgrade above has just computed
				// from the current upgrade levels; HP is cut to an int.
				content.text = string.Format("*Marin(Living)*\nType : Nomal\nPopulation : 1\nFacility : Barrack\nPower : "+GameVar.DefenceUnitDamagedByOffenceMarineBullet+" HP : "+((int)GameVar.OMarineHP)+"\noffense up : "+GameVar.LiveUnit_Opence_Upgrade+"\ndefense up : "+GameVar.LiveUnit_Depence_Upgrade+"\nEndorphin : "+GetPossiblity(GameVar.SteamPec_Upgrade)+"\nEndorphin upgrade One time, Use Infinitely.\nEndorphin Upgrade Facility : Training school");
				
			}
			// Only the marin text has an Endorphin line. Ghost and templer add their ability
			// counts from GameVar instead, and the iron units add neither.
			if( param.Equals("ninja"))
			{
				content.text = string.Format("*Ninja(Living)*\nType : Nomal\nPopulation : 2\nFacility : Barrack\nPower : "+GameVar.DefenceUnitDamagedByOffenceNinjaBullet+" HP : "+((int)GameVar.ONinjaHP)+"\noffense up : "+GameVar.LiveUnit_Opence_Upgrade+"\ndefense up : "+GameVar.LiveUnit_Depence_Upgrade+"\nNinja Weak stamina\nbut attack power is strong.");
			}
			if( param.Equals("ghost"))
			{
				content.text = string.Format("*Dark Ghost(Living)*\nType : Nomal\nPopulation : 2\nFacility : Barrack\nPower : "+GameVar.DefenceUnitDamagedByOffenceGhostBullet+" HP : "+((int)GameVar.OGhostHP)+"\noffense up : "+GameVar.LiveUnit_Opence_Upgrade+"\ndefense up : "+GameVar.LiveUnit_Depence_Upgrade+"\nSpace Warp bullet : "+GameVar.Lock_Amount+"\nNuclear : "+GameVar.Nuclear_Amount+"\nNuclear Give a blow to a\nwide range all unit\nSpace Warp is Only applies to iron units.\nEnemy stopped for a certain period of time.\nNuclear,Space Warp Upgrade Facility : \nResearch Institute");
			}
			if( param.Equals("templer"))
			{
				content.text = string.Format("*Wizard(Living)*\nType : Explosive\nPopulation : 2\nFacility : Barrack\nPower : "+GameVar.DefenceUnitDamagedByOffenceTemplerCyonicStorm+" HP : "+((int)GameVar.OTemplerHP)+"\noffense up : "+GameVar.LiveUnit_Opence_Upgrade+"\ndefense up : "+GameVar.LiveUnit_Depence_Upgrade+"\nstorm : "+GameVar.Storm_Amount+"\nstorm Give a blow to a\nwide range just living unit\nStorm Upgrade Facility : Training school");
			}
			// The iron units, goliath and tank, read the IronUnit upgrade levels instead of the
			// LiveUnit ones used above.
			if( param.Equals("goliath"))
			{
				content.text = string.Format("*Hulk Machine(Iron)*\nType : Nomal\nPopulation : 2\nFacility : Iron Factory\nPower : "+GameVar.DefenceUnitDamagedByOffenceGoliatBullet+" HP : "+((int)GameVar.OGoliathHP)+"\noffense up : "+GameVar.IronUnit_Opence_Upgrade+"\ndefense up : "+GameVar.IronUnit_Depence_Upgrade+"\nlow power but high HP");
			}
			if( param.Equals("tank"))
			{
				content.text = string.Format("*Tank(Iron)*\nType : Explosive\nPopulation : 2\nFacility : Iron Factory\nPower : "+GameVar.DefenceUnitDamagedByOffenceTankBullet+" HP : "+((int)GameVar.OTankHP)+"\noffense up : "+GameVar.IronUnit_Opence_Upgrade+"\ndefense up : "+GameVar.IronUnit_Depence_Upgrade+"\nFirepower is strong in the rear");
			}
		}
	}
	
	public void OnCloseButton()
	{
		aNormalPopup.SetActive(false);
		StartCoroutine(delay ());
	}
	
	/// <summary>
	/// Turns an upgrade flag into the word shown on the Endorphin line: true gives "Available" and
	/// false gives "Unavailable".
	/// </summary>
	string GetPossiblity( bool can )
	{
		string returnvalue = string.Empty;
		
		if(can)
		{
			returnvalue = "Available";
		}
		else
		{
			returnvalue = "Unavailable";
		}
		
		
		return returnvalue;
	}
	
	IEnumerator delay()
	{
		yield return new WaitForSeconds(0.2f);
		GameVar.isPopUp = false;
	}
}
