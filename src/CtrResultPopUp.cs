/*
 * Result panel: Show_ResultPopUp adds the reward to GameVar straight away, then starts a coroutine
 * that only animates the two counters. OnOkButton saves and then loads the stored scene.
 */
using UnityEngine;
using System.Collections;

public class CtrResultPopUp : MonoBehaviour 
{
	int reward_mineral;
	int reward_gas;
	
	public tk2dTextMesh aMineralPoint;
	public tk2dTextMesh aGasPoint;
	public string gubun = "-------------------";
	
	private string scene_name = string.Empty;
	
	void Start () 
	{
		
	}
	
	public void Show_ResultPopUp(int m, int g, string scene_name)
	{
		reward_mineral = m;
		reward_gas = g ;
		
		GameVar.Mineral += m;
		GameVar.Gas += g;
		
		this.scene_name = scene_name;
		
		StartCoroutine("Show_StageResult");
	}
	
	
	public IEnumerator Show_StageResult()
	{
		// x never passes the reward, so the last value shown equals it. For a reward of 20 the
		// counter reads 7, 15, 17, 19, 20.
		for(int x =0; x<=reward_mineral; x++)
		{
			if((reward_mineral-x)>5)
			{
				x = x+5;
				
			}
			
			if( (reward_mineral-x) > 1)
			{
				x = x +1;
			}
			aMineralPoint.text = x.ToString("#,0");
			
			yield return new WaitForSeconds(0.15f*Time.deltaTime);
		}
		
		// The gas counter starts only after the mineral one has finished.
		for(int x =0; x<=reward_gas; x++)
		{
			if((reward_gas-x)>5)
			{
				x = x+5;
			}
			
			if( (reward_gas-x) > 1)
			{
				x = x +1;
			}
			aGasPoint.text = x.ToString("#,0");
			
			yield return new WaitForSeconds(0.15f*Time.deltaTime);
		}
	}
	
	public IEnumerator OnOkButton()
	{
		yield return StartCoroutine(Save());
		
	Application.LoadLevel( this.scene_name);
	}
	
	IEnumerator Save()
	{
		GameVar.Save();
		yield return null;
	}
	
	public void OnStoreButton()
	{
	}
}
