/*
 * On start, the shotgun, key, hammer, both shells and wooDoo are each moved to one randomly chosen
 * point from their own array. Random.Range with int bounds excludes the upper bound, so any index
 * from 0 to Length-1 can come up, and an empty array throws when indexed. Apart from the key, each
 * pickup also copies its point's rotation.
 */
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


	void Start()
	{
		int shotgunCount = Random.Range(0, shotgunSpawnPoint.Length);

		shotgun.position = shotgunSpawnPoint[shotgunCount].position;
		shotgun.rotation = shotgunSpawnPoint[shotgunCount].rotation;

		int keyCount = Random.Range(0, keySpawnpoint.Length);

		// The key takes only the position and becomes a child of its spawn point, keeping its own
		// world rotation and then following that point.
		rustyKey.position = keySpawnpoint[keyCount].position;
		rustyKey.parent = keySpawnpoint[keyCount];

		int hammerCount = Random.Range(0, hammerSpawnPoint.Length);

		hammer.position = hammerSpawnPoint[hammerCount].position;
		hammer.rotation = hammerSpawnPoint[hammerCount].rotation;


		int shellCount = Random.Range(0, shellSpawnPoint.Length);

		shell1.position = shellSpawnPoint[shellCount].position;
		shell1.rotation = shellSpawnPoint[shellCount].rotation;


		int shell2Count = Random.Range(0, shellSpawnPoint2.Length);

		shell2.position = shellSpawnPoint2[shell2Count].position;
		shell2.rotation = shellSpawnPoint2[shell2Count].rotation;


		int wooCount = Random.Range(0, wooDooSpawnPoint.Length);

		wooDoo.position = wooDooSpawnPoint[wooCount].position;
		wooDoo.rotation = wooDooSpawnPoint[wooCount].rotation;

	}

	void Update()
	{
		
	}

}
