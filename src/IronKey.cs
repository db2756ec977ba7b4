/*
 * Unlocks the referenced Door one time and lets the lock object fall by giving it physics.
 */
using UnityEngine;


public class IronKey : MonoBehaviour
{
    public GameObject lock1Obj;

    public Door myDoor;

    public void OpenIronLock()
    {
        if (myDoor.locked)
        {
            myDoor.locked = false;

            lock1Obj.AddComponent<Rigidbody>();
            AudioManager.Instance.PlaySound(AudioManager.Instance.keyUnlock, 1, 0);
        }
    }
}
