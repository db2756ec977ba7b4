/*
 * Runs the session loop. Start queues two hint texts, hides the end scene and fires myEvent after
 * 4 s. When the player is at rounded position (74, 102) with the timer text hidden, Update cancels
 * pending Invokes and starts a restart coroutine. Each restart increments a counter, shows a timer
 * text, fires myEvent2, moves the player and the skinny agent to their spawn points and calls
 * Skinny.ResetALL. It may show an interstitial, then fades back and fires myEvent again. On the
 * fifth restart the end scene is shown instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{

    float timer;
    /// <summary>
    /// Starts at 1 and is incremented before use, so the first restart shows "02".
    /// </summary>
    int time = 1;

    public GameObject gameEndScene;

    public Transform player;
    public Transform skinny;
  
    [Space(10)]
    public Transform playerSpawnPoint;
    public UnityEvent myEvent;

    public UnityEvent myEvent2;

    public Transform skinnySpawnPoint;

    public Animator fader;

    public Text timerText;

    /// <summary>
    /// Assigned only while empty, so a second GameManager leaves the first one in place.
    /// </summary>
    public static GameManager Instance;

    public AudioSource footstepsAudio;

 
    void Start()
    {
        // SendText takes text, duration and delay: this line shows after 5 s for 2.5 s, and the
        // next shows after 8 s for 4 s.
        GameTextManager.Instance.SendText("I have to find Anna.", 2.5f, 5f);
        GameTextManager.Instance.SendText("And car is out of gas. I better find the gasoline.", 4f, 8f);

        gameEndScene.SetActive(false);

        if (Instance == null) {
            Instance = this;
        }

        Invoke("CloseLoadingObj", 4f);
    }

    void CloseLoadingObj() {
      

            myEvent.Invoke();
            
    }
    void OpenLoadingObj() {
  
            myEvent2.Invoke();
            
    }

    public void Update() {
        // Positions are rounded to whole units, so anywhere within half a unit of (74, 102)
        // matches. The timer text shows until the restart has moved the player off the spot.
        if (Mathf.RoundToInt(player.position.x) == 74 && Mathf.RoundToInt(player.position.z) == 102 && !timerText.gameObject.activeSelf) {
            // Drops the pending CloseLoadingObj if it has not yet fired.
            CancelInvoke();
            Game_Restart();
        }
    }

    public void Game_Restart() {
        StartCoroutine(Game_Restarting());
    }

    IEnumerator Game_Restarting() {

        time++;
        // The int overload of Random.Range returns 10 to 59, stored as a float, so the label reads
        // for example "03:42".
        timer = Random.Range(10, 60);
        // time reaches 6 on the fifth call, which takes the else branch.
        if (time < 6) {
            if (time == 2) {
                timerText.text = "02:" + timer;
            }
            if (time == 3) {
                timerText.text = "03:" + timer;
            }
            if (time == 4) {
                timerText.text = "04:" + timer;
            }
            if (time == 5) {
                timerText.text = "05:" + timer;
            }
            timerText.gameObject.SetActive(true);
            OpenLoadingObj();
            yield return new WaitForSeconds(1f);
            player.position = playerSpawnPoint.position;
            // Warp moves the agent directly to the spawn point without pathing there.
            skinny.GetComponent<NavMeshAgent>().Warp(skinnySpawnPoint.position);
            FindObjectOfType<Skinny>().ResetALL();

            // GetInt returns 0 for a missing key. After a purchase, IAPManager stores 50 under
            // this key, which skips the interstitial.
            if (PlayerPrefs.GetInt("removeads") < 5) {
                ReklamScript.InsterstitialGoster();
            }
            
            yield return new WaitForSeconds(1f);
            fader.SetBool("open", false);
            timerText.gameObject.SetActive(false);
            yield return new WaitForSeconds(1f);
            fader.gameObject.SetActive(false);
            footstepsAudio.enabled = true;
            yield return new WaitForSeconds(1f);
            // Fires myEvent again, the same event Start fires after 4 s.
            CloseLoadingObj();

        }
        else {
            fader.SetBool("open", false);
            gameEndScene.SetActive(true);
        }
    }

}
