/*
 * Hides hiddenWoodo at start; the first OpenWoodor call shows it and fires the door animator's
 * "open" trigger, and later calls do nothing.
 */
using UnityEngine;

public class WooDoor : MonoBehaviour {


	public GameObject hiddenWoodo;

	public Animator wooDoorAnim;

	bool isOpenWoodor;



	void Start()
	{
		isOpenWoodor = false;
		hiddenWoodo.SetActive(false);

	}


	public void OpenWoodor()
	{
		if (isOpenWoodor == false)
		{
			hiddenWoodo.SetActive(true);
			wooDoorAnim.SetTrigger("open");

			isOpenWoodor = true;


		}
	}

}
