/*
 * Shows messages on one shared Text and hides its parent object when idle. SendText waits delay
 * seconds, shows the text for dur seconds, then clears it and hides the parent. Overlapping calls
 * share the Text, so a message that ends early blanks and hides one that is still running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GameTextManager : MonoBehaviour
{

    public Text txtText;
    public GameObject txtObj;

    public static GameTextManager Instance;
    void Start()
    {
        txtText.text = string.Empty;
        txtText.transform.parent.gameObject.SetActive(false);

        if (Instance == null) {
            Instance = this;
        }
    }

    public void SendText(string txt, float dur, float delay = 0f) {
        StartCoroutine(send_text(txt, dur, delay));
    }

    IEnumerator send_text(string txt, float dur, float delay) {
        yield return new WaitForSeconds(delay);
        txtText.transform.parent.gameObject.SetActive(true);
        txtText.text = txt;
        yield return new WaitForSeconds(dur);
        txtText.text = string.Empty;
        txtText.transform.parent.gameObject.SetActive(false);
    }
}
