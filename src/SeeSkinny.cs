/*
 * Each frame turns toward skinnyPosition by a Slerp fraction of frame time times speed, e.g. 0.064
 * at 0.016 s.
 */
using UnityEngine;

public class SeeSkinny : MonoBehaviour {

	public Transform skinnyPosition;
	public float speed = 4f;


	void Update()
	{
		Quaternion myQuaternion = Quaternion.LookRotation(skinnyPosition.position - transform.position);

		transform.rotation = Quaternion.Slerp(transform.rotation, myQuaternion, Time.deltaTime * speed);

		
	}

}
