/*
 * Forwards a start request to the scene's SceneLoader by calling GoGame.
 */
using UnityEngine;


public class StartGameTime : MonoBehaviour {


public void StartGame()
	{
		FindObjectOfType<SceneLoader>().GoGame();
	}

}
