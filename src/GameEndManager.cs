/*
 * Loads FinalScene 3 seconds after GameEnd is called, but only if both ellieEnterCar and
 * gasolinaFuel are already true; an earlier call does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameEndManager : MonoBehaviour
{

    public bool ellieEnterCar;
    public bool gasolinaFuel;
    void Start()
    {
        ellieEnterCar = gasolinaFuel = false;
    }

    public void GameEnd() {
        if (ellieEnterCar && gasolinaFuel) {
            Invoke("GoEscape", 3f);
        }
    }

    public void GoEscape() {
        SceneManager.LoadScene("FinalScene");
    }
}
