/*
 * Picks a random flag sprite for aOtherNara_img once, when the object starts.
 */
using UnityEngine;

public class CtrNara : MonoBehaviour {
	
	public tk2dSprite aOtherNara_img;
	
	void Start()
	{
		// The int overload of Random.Range excludes its upper bound, so randNum is 1 to 12 and
		// exactly one branch below matches. For example, 6 sets "korea".
		int randNum = Random.Range(1,13);
		
		if( randNum == 1 )
		{	
			this.aOtherNara_img.SetSprite("germany");
		}
		if( randNum == 2 )
		{	
			this.aOtherNara_img.SetSprite("poland");
		}
		if( randNum == 3 )
		{	
			this.aOtherNara_img.SetSprite("sweden");
		}
		if( randNum == 4 )
		{	
			this.aOtherNara_img.SetSprite("swis");
		}
		if( randNum == 5 )
		{	
			this.aOtherNara_img.SetSprite("norway");
		}
		if( randNum == 6 )
		{	
			this.aOtherNara_img.SetSprite("korea");
		}
		if( randNum == 7 )
		{	
			this.aOtherNara_img.SetSprite("america");
		}
		if( randNum == 8 )
		{	
			this.aOtherNara_img.SetSprite("austrailia");
		}
		if( randNum == 9 )
		{	
			this.aOtherNara_img.SetSprite("japan");
		}
		if( randNum == 10 )
		{	
			this.aOtherNara_img.SetSprite("china");
		}
		if( randNum == 11 )
		{	
			this.aOtherNara_img.SetSprite("france");
		}
		if( randNum == 12 )
		{	
			this.aOtherNara_img.SetSprite("taipai");
		}
	}
}
