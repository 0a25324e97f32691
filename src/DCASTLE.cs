/*
 * Tracks the defending castle's health and draws its health bar on screen. Each of the five hit
 * handlers subtracts one GameVar damage amount. When health drops to zero or below, the handler
 * reports victory to the DialogObj dialog, spawns the destruction effect, deactivates the castle
 * and marks the current planet cleared. Update converts the castle's position to screen
 * coordinates each frame for OnGUI to place the bar.
 */
using UnityEngine;

public class Dcastle : MonoBehaviour {
	public Texture EnergyRedTexture;
	public Texture EnergyGreenTexture;
	public Texture EnergyBlankTexture;
	public GameObject effectGone;
	private Vector3 pos;
	private float HP = 200f;
	/// <summary>
	/// Full health, which sets the blank background bar's width and the one-third threshold for the
	/// red bar.
	/// </summary>
	private float HP_BG = 200f;
	
	void Start () {
	}
	
	void Update () {
		pos = Camera.main.WorldToScreenPoint (transform.position);
	}

	//적 유닛에게 공격 받을 때 작동
	public void DamegeTarget()
	{
		// Starting from 200, the castle falls on the hit that takes HP to 0 or below; deactivation
		// also stops Update and OnGUI, hiding the bar.
		HP -= GameVar.DefenceUnitDamagedByOffenceMarineBullet;
		if(HP <= 0)
		{
			GameObject.Find ("DialogObj").GetComponent<Dialog>().Victory(1);
			Instantiate (effectGone, transform.position, Quaternion.identity); //파괴 이펙트 Effect
			transform.gameObject.SetActive(false); //파괴
			CheckDestroyPlanet ();
		}
	}

	//적 유닛이 탱크에게 공격 받을 때 작동
	public void TankDamegeTarget()
	{
		HP -= GameVar.DefenceUnitDamagedByOffenceTankBullet;
		if(HP <= 0)
		{
			GameObject.Find ("DialogObj").GetComponent<Dialog>().Victory(1);
			Instantiate (effectGone, transform.position, Quaternion.identity); //파괴 이펙트 Effect
			transform.gameObject.SetActive(false); //파괴
			CheckDestroyPlanet ();
		}
	}
	
	//적 유닛이 고스트 공격 받을 때 작동
	public void GhostDamegeTarget()
	{
		HP -= GameVar.DefenceUnitDamagedByOffenceGhostBullet;
		if(HP <= 0)
		{
			GameObject.Find ("DialogObj").GetComponent<Dialog>().Victory(1);
			Instantiate (effectGone, transform.position, Quaternion.identity); //파괴 이펙트 Effect
			transform.gameObject.SetActive(false); //파괴
			CheckDestroyPlanet ();
		}
	}
	
	//적 유닛이 탱크에게 고리애트 공격 받을 때 작동
	public void GoliatDamegeTarget()
	{
		HP -= GameVar.DefenceUnitDamagedByOffenceGoliatBullet;
		if(HP <= 0)
		{
			GameObject.Find ("DialogObj").GetComponent<Dialog>().Victory(1);
			Instantiate (effectGone, transform.position, Quaternion.identity); //파괴 이펙트 Effect
			transform.gameObject.SetActive(false); //파괴
			CheckDestroyPlanet ();
		}
	}

	/// <summary>
	/// Handles a ninja hit in the same way, with its own damage amount.
	/// </summary>
	public void NinjaDamegeTarget()
	{
		HP -= GameVar.DefenceUnitDamagedByOffenceNinjaBullet;
		if(HP <= 0)
		{
			GameObject.Find ("DialogObj").GetComponent<Dialog>().Victory(1);
			Instantiate (effectGone, transform.position, Quaternion.identity); //파괴 이펙트 Effect
			transform.gameObject.SetActive(false); //파괴
			CheckDestroyPlanet ();
		}
	}

	void OnGUI() 
	{
		// GUI y runs down from the top, hence Screen.height minus pos.y; sizes assume 1920x1080
		// and scale with integer division, so at 1280 wide the left offset is 1280*35/1920 = 23
		// pixels.
		GUI.DrawTexture (new Rect (pos.x - Screen.width * 35/1920, Screen.height - pos.y - (Screen.height * 65/1080), (Screen.width * HP_BG * 1.0f/1920.0f), Screen.height * 10/1080), EnergyBlankTexture);
		// Green while HP is above one third of full health (66.67), red at or below it.
		if(HP>(HP_BG/3f))
		{
			GUI.DrawTexture (new Rect (pos.x - Screen.width * 35/1920, Screen.height - pos.y - (Screen.height * 65/1080), (Screen.width * HP * 1.0f/1920.0f), Screen.height * 10/1080), EnergyGreenTexture);
		}
		else
		{
			GUI.DrawTexture (new Rect (pos.x - Screen.width * 35/1920, Screen.height - pos.y - (Screen.height * 65/1080), (Screen.width * HP * 1.0f/1920.0f), Screen.height * 10/1080), EnergyRedTexture);
		}
	}

	void CheckDestroyPlanet()
	{
		// Planets 1 to 14 are recognised; any other EnterPlanet value marks nothing as cleared.
		switch(GameVar.EnterPlanet)
		{
			case 1: GameVar.P1_Clear = true; break;
			case 2: GameVar.P2_Clear = true; break;
			case 3: GameVar.P3_Clear = true; break;
			case 4: GameVar.P4_Clear = true; break;
			case 5: GameVar.P5_Clear = true; break;
			case 6: GameVar.P6_Clear = true; break;
			case 7: GameVar.P7_Clear = true; break;
			case 8: GameVar.P8_Clear = true; break;
			case 9: GameVar.P9_Clear = true; break;
			case 10: GameVar.P10_Clear = true; break;
			case 11: GameVar.P11_Clear = true; break;
			case 12: GameVar.P12_Clear = true; break;
			case 13: GameVar.P13_Clear = true; break;
			case 14: GameVar.P14_Clear = true; break;

		}
	}
}
