/*
 * Elf projectile for the other side: on reaching an island it shows a 1.5 second effect, sends
 * ElfDamegeTarget with 0.01 to colliders within 15 units whose tag starts with "d", then destroys
 * itself.
 */
using UnityEngine;

public class ElfBullet : MonoBehaviour {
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
				// The castle's tag also starts with "d", so it is excluded by name.
				if (hit.transform.tag != "dcastle" && hit.transform.tag.Length >= 1 && hit.tag.Substring (0,1) == "d") 
				{
					hit.gameObject.SendMessage ("ElfDamegeTarget", 0.01f);
				}
			}
			Destroy (gameObject);
		}
	}
}
