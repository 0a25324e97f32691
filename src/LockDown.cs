/*
 * Spins this object clockwise about z at 1000 degrees per second, starting at 90.
 */
using UnityEngine;

public class LockDown : MonoBehaviour
{
	private float angle = 90;//Target 
	private float speed = 1000; // Speed of rotation	

	void Start () {

	}

	void Update () {
		transform.rotation = Quaternion.Euler (0f, 0f, angle);
		angle = angle + speed * Time.deltaTime * -1;
	}
}
