/*
 * Shows a "Loading..." label and, three seconds after GoGame is first called, asynchronously loads
 * the build-index scene held in the serialized scene field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;


public class SceneLoader : MonoBehaviour{

	bool loadScene;
	[SerializeField] int scene;
	[SerializeField] Text loadingText;


	void Start()
	{
		if (PlayerPrefs.GetInt("removeads") < 5)
		{
			ReklamScript.BannerGoster();
		}
		loadingText.text = string.Empty;
	}


	void Update()
	{
		if (loadScene == true)
		{
			// PingPong moves the alpha from 0 up to 1 and back down over each two seconds of game
			// time, so the label pulses while loading.
			loadingText.color = new Color(loadingText.color.r, loadingText.color.g, loadingText.color.b, Mathf.PingPong(Time.time, 1));
		}
	}


	IEnumerator LoadNewScene()
	{
		yield return new WaitForSeconds(3);

		AsyncOperation async = Application.LoadLevelAsync(scene);

		while (!async.isDone)
		{
			yield return null;
		}
	}

	public void GoGame()
	{
		if (PlayerPrefs.GetInt("removeads") < 5)
		{
			ReklamScript.BannerGoster();
		}
		// The flag lets only the first call start the load coroutine; later calls only repeat the
		// banner check.
		if (!loadScene)
		{
			loadScene = true;
			loadingText.text = "Loading...";
			StartCoroutine(LoadNewScene());
		}
	}

}
