/*
 * Each screw reports to the scene's ScrewManager: the first OpenRightScrew call sets its right
 * flag and count 1, and any later call sets its left flag.
 */
using UnityEngine;

public class Screw : MonoBehaviour {

	public GameObject screw;
	public Animator animator;



	void Start()
	{
		// Every screw's Start resets the shared count to 0.
		FindObjectOfType<ScrewManager>().screewCount = 0;

	}

	public void AddRigidBody()
	{
		screw.AddComponent<Rigidbody>();
		animator.enabled = false;
		
		screw.tag = "Finish";

	}

	public void OpenRightScrew()
	{
		if (FindObjectOfType<ScrewManager>().screewCount == 1)
		{
			FindObjectOfType<ScrewManager>().leftScrewed = true;


		}else if (FindObjectOfType<ScrewManager>().screewCount == 0)
		{
			FindObjectOfType<ScrewManager>().RightScrewed = true;

			FindObjectOfType<ScrewManager>().screewCount = 1;

		}
		
	}

}
