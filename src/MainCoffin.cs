/*
 * Tracks two separate unlock steps, breaking the plank and opening the key lock, each of which
 * drops its parts under physics one time; once both are done, Update unlocks and opens the main
 * door and shows ellie.
 */
using UnityEngine;


public class MainCoffin : MonoBehaviour
{
    public GameObject plank;
    public GameObject chain;
    public GameObject keylock;

    public Door mainDoor;

    bool plankOpen, lockOpen;

    public GameObject ellie;

    // Start is called before the first frame update
    void Start()
    {
        ellie.SetActive(false);

        plankOpen = lockOpen = false;
    }

    public void OpenPlank()
    {
        if(plankOpen == false)
        {
            plank.AddComponent<Rigidbody>();
            plankOpen = true;
            AudioManager.Instance.PlaySound(AudioManager.Instance.breakwood, 1, 0);
        }
    }

    public void OpenKeyLock()
    {
        if(lockOpen == false)
        {
            keylock.AddComponent<Rigidbody>();
            // The collider is made convex because Unity requires a convex MeshCollider on a
            // non-kinematic Rigidbody.
            chain.AddComponent<MeshCollider>().convex = true;
            chain.AddComponent<Rigidbody>();
            lockOpen = true;
            AudioManager.Instance.PlaySound(AudioManager.Instance.keyUnlock, 1, 0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Checking mainDoor.locked stops this block from repeating, since the block sets it to
        // false.
        if(plankOpen && lockOpen && mainDoor.locked)
        {
            mainDoor.locked = false;
            mainDoor.anim.SetTrigger("fastopen");
            mainDoor.anim.SetBool("open", false);
            ellie.SetActive(true);
            print("Main Door Is Opened!");
        }
    }
}
