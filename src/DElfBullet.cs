/*
 * Elf projectile that, on reaching an island, shows a 1.5 second effect and sends ElfDamegeTarget
 * with 0.01 to colliders within 15 units whose tag starts with "o", then destroys itself.
 */
using UnityEngine;

public class DElfBullet : MonoBehaviour {
	private Vector3 bombPosition;
	public GameObject effectAttack;
	private GameObject aEffectPref;
	
	void Start () {
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag.Equals("enemyisland") || other.gameObject.tag.Equals("readyisland"))
		{
			bombPosition = new Vector3 (transform.position.x, 24.79208f, transform.position.z);
			aEffectPref = (GameObject)Instantiate(effectAttack, bombPosition,  Quaternion.identity);
			Destroy(aEffectPref, 1.5f); //이펙트 삭제
				
			Collider[] hitColliders = Physics.OverlapSphere (transform.position, 15); // 15 is the Death range of the explosion
				
			foreach ( Collider hit in hitColliders)
			{
				// The length check keeps Substring from reading an empty tag.
				if (hit.transform.tag != "dcastle" && hit.transform.tag.Length >= 1 && hit.tag.Substring (0,1) == "o") 
				{
					hit.gameObject.SendMessage ("ElfDamegeTarget", 0.01f);
				}
			}
			Destroy (gameObject);
		}
	}
}
