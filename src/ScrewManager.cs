/*
 * Once both screw flags are set, screwedDoor becomes a physics body and is pushed forward and to
 * its left, a single time.
 */
using UnityEngine;

public class ScrewManager : MonoBehaviour {

	public GameObject screwedDoor;

	public bool RightScrewed;

	public bool leftScrewed;

	private bool endscrew;

	public int screewCount;


	void Start()
	{
		RightScrewed = leftScrewed = endscrew = false;

	}

	void Update()
	{
		if (RightScrewed == true && leftScrewed == true && endscrew == false)
		{
			endscrew = true;

			screwedDoor.AddComponent<Rigidbody>();
			

			// The force is 60000 times the frame time, e.g. 1200 for a 0.02 s frame.
			screwedDoor.GetComponent<Rigidbody>().AddForce(screwedDoor.transform.forward * 200 * 300 * Time.deltaTime);
			screwedDoor.GetComponent<Rigidbody>().AddForce(-screwedDoor.transform.right * 200 * 300 * Time.deltaTime); 


		}
	}


}
