/*
 * Four seconds after start, fires the myEvent UnityEvent set in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class StartFaderClose : MonoBehaviour {

	public UnityEvent myEvent;

	void Start()
	{
		Invoke("CloseFadedPanel", 4f);
	}


	public void CloseFadedPanel()
	{
		myEvent.Invoke();
	}

}
