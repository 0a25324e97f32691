/*
 * Component whose only member is an empty Start, with no behaviour.
 */
using UnityEngine;

public class LockDownBullet : MonoBehaviour
{
	void Start () {
	}
}
