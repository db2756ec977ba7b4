using UnityEngine;

public class SpawnManager : MonoBehaviour {

	public Transform[] shotgunSpawnPoint;
	public Transform[] keySpawnpoint;
	public Transform[] hammerSpawnPoint;

	public Transform[] shellSpawnPoint;
	public Transform[] shellSpawnPoint2;

	public Transform[] wooDooSpawnPoint;

	public Transform shotgun;
	public Transform rustyKey;
	public Transform hammer;
	public Transform shell1;
	public Transform shell2;

	public Transform wooDoo;


	/// <summary>
	/// Each item goes to one random point from its own array; every array needs at least one entry.
	/// </summary>
	void Start()
	{
		int shotgunCount = Random.Range(0, shotgunSpawnPoint.Length);

		shotgun.transform.position = shotgunSpawnPoint[shotgunCount].position;
		shotgun.transform.rotation = shotgunSpawnPoint[shotgunCount].rotation;

		int keyCount = Random.Range(0, keySpawnpoint.Length);

		rustyKey.transform.position = keySpawnpoint[keyCount].position;
		// The key is parented to its point and keeps its own rotation, so it moves with that
		// point.
		rustyKey.transform.parent = keySpawnpoint[keyCount].transform;

		int hammerCount = Random.Range(0, hammerSpawnPoint.Length);

		hammer.transform.position = hammerSpawnPoint[hammerCount].position;
		hammer.transform.rotation = hammerSpawnPoint[hammerCount].rotation;


		int shellCount = Random.Range(0, shellSpawnPoint.Length);

		shell1.transform.position = shellSpawnPoint[shellCount].position;
		shell1.transform.rotation = shellSpawnPoint[shellCount].rotation;


		int shell2Count = Random.Range(0, shellSpawnPoint2.Length);

		shell2.transform.position = shellSpawnPoint2[shell2Count].position;
		shell2.transform.rotation = shellSpawnPoint2[shell2Count].rotation;


		int wooCount = Random.Range(0, wooDooSpawnPoint.Length);

		wooDoo.transform.position = wooDooSpawnPoint[wooCount].position;
		wooDoo.transform.rotation = wooDooSpawnPoint[wooCount].rotation;

	}

	void Update()
	{
		
	}

}
