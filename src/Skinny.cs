/*
 * Drives an enemy on a NavMeshAgent through the states in skinnyEnum: IDLE patrols random
 * patrolPositions, FOLLOW chases the player once seen, and FALL ragdolls it for 40 seconds after
 * RagdollOn. Update sets agent speed, the walk/run animator flags and the state changes each
 * frame. Coming within 2 units of the player starts DeadRoutine, which swaps to the see and dead
 * cameras, drops the held item and calls Game_Restart, while ResetALL puts cameras, player control
 * and state back. Child colliders and rigidbodies form the ragdoll and stay disabled and kinematic
 * outside FALL.
 */
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.AI;
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;

public class Skinny : MonoBehaviour {


	public myEnum skinnyEnum;

	public Blur myBlur;

	float speed;

	const float WALK_SPEED = 1f;
	const float RUN_SPEED = 2f;
	const float STOP_SPEED = 0f;

	NavMeshAgent myAgent;

	public bool dead;

	public Transform[] patrolPositions;

	public Transform playerPosition;

	public Transform eyePoint;

	PlayerRay playerRay;

	Animator anim;

	int randCount;

	RaycastHit myHit;

	float patrolDist;
	float playerDist;

	float fieldOfView = 60f;
	/// <summary>
	/// Seconds of running pursuit left before giving up; set back to 20 on each new sighting.
	/// </summary>
	float escapeTimer = 20f;
	
	float angle;
	bool canSeePlayer;

	Collider[] colliders;
	Rigidbody[] rigidbodys;
	Rigidbody rb;
	Collider myCollider;

	public Camera playerNormalCamera;
	public GameObject seeCamera;
	public GameObject deadCamera;

	public FirstPersonController playerMotor;

	public GameObject playerHand;

	public Animator fader;
	public AudioSource breathSoundSource;

	public GameObject bloodScreen;

	public AudioSource footstepsAudio;

	Vector3 deadCamStartPosition;

	/// <summary>
	/// Seconds left in FALL; counted down in Update and refilled to 40 when the ragdoll ends.
	/// </summary>
	float timer = 40f;


	void Start()
	{
		rb = GetComponent<Rigidbody>();
		myCollider = GetComponent<Collider>();
		colliders = GetComponentsInChildren<Collider>();
		rigidbodys = GetComponentsInChildren<Rigidbody>();

		// Ragdoll parts start inert so only the root collider and the animator act.
		foreach (var item in colliders)
		{
			item.enabled = false;
		}
		foreach (var itemRb in rigidbodys)
		{
			itemRb.isKinematic = true;
			itemRb.useGravity = false; 
		}

		myCollider.enabled = true;

		playerRay = FindObjectOfType<PlayerRay>();
		anim = GetComponent<Animator>();

		skinnyEnum = myEnum.IDLE;
		myAgent = GetComponent<NavMeshAgent>();
		randCount = Random.Range(0, patrolPositions.Length);
		speed = WALK_SPEED;
		dead = false;

		myBlur.enabled = false;

		seeCamera.SetActive(false);
		deadCamera.SetActive(false);
		bloodScreen.SetActive(false);
		deadCamStartPosition = deadCamera.transform.localPosition;

	}

	public void RagdollOn()
	{
		// The ragdoll starts a quarter second after the call.
		Invoke("Ragdoll_on", 0.25f);
		
	}

	void Ragdoll_on()
	{
		skinnyEnum = myEnum.FALL;
		anim.enabled = false;

		foreach (var item in colliders)
		{
			item.enabled = true;
		}
		foreach (var itemRb in rigidbodys)
		{
			itemRb.isKinematic = false;
			itemRb.useGravity = true; 
		}

		// The root collider is turned off while the child colliders take over, and the root body
		// is made kinematic.
		myCollider.enabled = false;
		rb.isKinematic = true;

		GameTextManager.Instance.SendText("He'll be out for 40 seconds.", 3f, 2f);
	}

	public void RagdollOff()
	{
		skinnyEnum = myEnum.IDLE;
		NewRandCount();
		anim.enabled = true;

		foreach (var item in colliders)
		{
			item.enabled = false;
		}

		foreach (var itemRb in rigidbodys)
		{
			itemRb.isKinematic = true;
			itemRb.useGravity = false;
		}

		myCollider.enabled = true;

		rb.useGravity = true;

	}


	void Update()
	{
		RaycastHit hit1;

		// Any Door within 2 units ahead of eyePoint whose animator bool "open" is false gets it
		// set to true.
		if (Physics.Raycast(eyePoint.position, eyePoint.forward, out hit1, 2f))
		{
			if (hit1.transform != null && hit1.transform.GetComponent<Door>() != null)
			{
				if (hit1.transform.GetComponent<Door>().anim.GetBool("open") == false)
				{
					hit1.transform.GetComponent<Door>().anim.SetBool("open", true);


				}
			}
		}

		canSeePlayer = SeePlayer();

		myAgent.speed = speed;

		patrolDist = Vector3.Distance(transform.position, patrolPositions[randCount].position);

		playerDist = Vector3.Distance(transform.position, playerPosition.position);

		// SeePlayer above reads myHit and playerDist, so sight uses the previous frame's linecast
		// and distance.
		Physics.Linecast(eyePoint.position, playerPosition.position, out myHit);

		Debug.DrawLine(eyePoint.position, playerPosition.position, Color.blue);


		// Animator flags follow speed: 2 runs, 1 walks, anything else idles.
		if (speed == RUN_SPEED)
		{
			anim.SetBool("walk", false);
			anim.SetBool("run", true);
		} else if(speed == WALK_SPEED)
		{
			anim.SetBool("walk", true);
			anim.SetBool("run", false);
		}
		else
		{
			anim.SetBool("walk", false);
			anim.SetBool("run", false);
		}



		if (skinnyEnum.Equals(myEnum.IDLE))
		{
			if (patrolDist > 1)
			{

				myAgent.destination = patrolPositions[randCount].position;

			}
			else
			{
				// Within 1 unit of the patrol point, the agent stops once and, 6.5 s later,
				// NewRandCount picks a new point and speed; the speed check keeps Invoke from
				// being queued every frame.
				if (speed != STOP_SPEED)
				{
					speed = STOP_SPEED;

					Invoke("NewRandCount", 6.5f);

				}

			}

		}


		if (skinnyEnum.Equals(myEnum.FALL))
		{
			timer -= Time.deltaTime;

			if (timer <= 0f)
			{
				RagdollOff();
				timer = 40f;
			}
		}


		// A new sighting needs the player not hiding and the enemy neither ragdolled nor already
		// chasing.
		if (canSeePlayer && skinnyEnum != myEnum.FALL && playerRay.hide == false && skinnyEnum != myEnum.FOLLOW)
		{
			skinnyEnum = myEnum.FOLLOW;
			escapeTimer = 20f;
			breathSoundSource.PlayOneShot(AudioManager.Instance.breath, 1f);

		}


		if (skinnyEnum.Equals(myEnum.FOLLOW))
		{
			// Chase branches: a hiding player or a distance over 13 ends the chase; from 2 to 13
			// it runs at the player and spends escapeTimer; within 2 it stops and the dead flag
			// lets DeadRoutine start once.
			if (playerRay.hide == true)
			{
				skinnyEnum = myEnum.IDLE;
				myAgent.destination = patrolPositions[randCount].position;
			}
			else if (playerDist > 13)
			{
				skinnyEnum = myEnum.IDLE;
				myAgent.destination = patrolPositions[randCount].position;
				speed = WALK_SPEED;

			}
			else if (playerDist > 2)
			{
				myAgent.destination = playerPosition.position;

				speed = RUN_SPEED;

				escapeTimer -= Time.deltaTime;
				if (escapeTimer <= 0f)
				{
					escapeTimer = 20f;
					skinnyEnum = myEnum.IDLE;
					myAgent.destination = patrolPositions[randCount].position;

					speed = WALK_SPEED;
				}

			}
			else
			{
				speed = STOP_SPEED;

				if (dead == false)
				{
					dead = true;
					StartCoroutine(DeadRoutine());
				}

			}

		}


		// FALL forces speed to 0 every frame, overriding any branch above.
		if (skinnyEnum.Equals(myEnum.FALL))
		{
			speed = STOP_SPEED;
		}
	}


	void NewRandCount()
	{
		int previous = randCount;

		// Rerolls until the index differs, unless there is only one point; Random.value > 0.7
		// gives about a 30% chance of running.
		do
		{
			randCount = Random.Range(0, patrolPositions.Length);

		} while (previous == randCount && patrolPositions.Length > 1);

		if (Random.value > 0.7) { speed = RUN_SPEED; } else { speed = WALK_SPEED; }
	}

	bool SeePlayer()
	{
		Vector3 targetDir = playerPosition.position - eyePoint.position;

		angle = Vector3.Angle(targetDir, eyePoint.forward);


		// Sight needs the linecast's first hit tagged Player, within 60 degrees of eyePoint
		// forward and under 10.5 units away.
		if (myHit.transform != null && angle <= fieldOfView && myHit.transform.CompareTag("Player") && playerDist < 10.5)
		{
			return true;
		}
		return false;
	}


	IEnumerator DeadRoutine()
	{
		footstepsAudio.enabled = false;

		seeCamera.SetActive(true);
		seeCamera.GetComponent<Camera>().enabled = true;
		playerNormalCamera.enabled = false;
		playerMotor.enabled = false;
		playerHand.SetActive(false);

		AudioManager.Instance.PlaySound(AudioManager.Instance.slenderSpook, 1f, 0f);

		yield return new WaitForSeconds(1f);

		anim.SetTrigger("hit");

		yield return new WaitForSeconds(0.85f);

		AudioManager.Instance.PlaySound(AudioManager.Instance.hit, 1f, 0f);

		seeCamera.GetComponent<Camera>().enabled = false;
		seeCamera.GetComponent<SeeSkinny>().enabled = false;


		deadCamera.SetActive(true);

		Rigidbody deadCamRb = deadCamera.GetComponent<Rigidbody>();
		deadCamRb.isKinematic = false;

		// The force is 11200 times the frame time, e.g. 224 for a 0.02 s frame.
		deadCamRb.AddForce(deadCamera.transform.right * Time.deltaTime * 320 * 35);

		bloodScreen.SetActive(true);


		yield return new WaitForSeconds(0.5f);


		// An item is dropped only if playerRay holds a non-empty name.
		if (playerRay.myObjName != null && playerRay.myObjName != string.Empty)
		{
			playerRay.DropItem();
		}

		myBlur.enabled = true;

		yield return new WaitForSeconds(3f);

		fader.gameObject.SetActive(true);
		fader.SetBool("open", true);

		yield return new WaitForSeconds(2f);


		GameManager.Instance.Game_Restart();

	}

	public void ResetALL()
	{
		myBlur.enabled = false;
		bloodScreen.SetActive(false);

		// The dead camera is made kinematic and returned to the start position recorded in Start.
		Rigidbody deadCamRb = deadCamera.GetComponent<Rigidbody>();
		deadCamRb.isKinematic = true;
		deadCamera.transform.localPosition = deadCamStartPosition;
		deadCamera.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		deadCamera.SetActive(false);


		seeCamera.SetActive(false);
		seeCamera.GetComponent<SeeSkinny>().enabled = true;
		seeCamera.GetComponent<Camera>().enabled = false;

		seeCamera.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

		playerNormalCamera.enabled = true;
		playerMotor.enabled = true;
		playerHand.SetActive(true);

		skinnyEnum = myEnum.IDLE;

		dead = false;

		NewRandCount();
	}

}
