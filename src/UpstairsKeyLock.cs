/*
 * The first call while myDoor is locked unlocks it, drops lock1Obj as a physics body and plays the
 * unlock sound.
 */
using UnityEngine;

public class UpstairsKeyLock : MonoBehaviour {


	public GameObject lock1Obj;

	public Door myDoor;


	public void OpenUpstairsLock()
	{
		if (myDoor.locked == true)
		{
			myDoor.locked = false;
			lock1Obj.AddComponent<Rigidbody>();

			AudioManager.Instance.PlaySound(AudioManager.Instance.keyUnlock, 1f, 0f);
		}

	}
	

}
