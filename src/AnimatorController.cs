/*
 * Groups parameterless public methods that relay to the scene's PlayerRay, show a breakable
 * window, or queue clips on the AudioManager singleton. Most methods look up PlayerRay with
 * FindObjectOfType on every call, so one must exist in the scene. The window starts hidden when
 * hasAWindow is set, and PlayerRay.breakBool decides whether the break sound and the window show.
 */
using UnityEngine;

public class AnimatorController : MonoBehaviour {

    public GameObject breakableWindow;
    public bool hasAWindow = true;

    public AudioSource mySource;
    public AudioClip myClip;

    public bool IamWardrobe;

    private void Start() {
        if (hasAWindow) {
            breakableWindow.SetActive(false);
        }
    }
    public void PlayerMotorON() {
        FindObjectOfType<PlayerRay>().OPEN_PLAYER_MOTOR();
    }
    public void BreakWindow() {
        // PlayerRay.breakBool works as a one-shot latch shared across objects: the first call sets
        // it and shows the window, and later calls do nothing.
        if (FindObjectOfType<PlayerRay>().breakBool == false) {
            FindObjectOfType<PlayerRay>().breakBool = true;
            breakableWindow.SetActive(true);
        }
    }
    public void BreakWindowSFX() {
        // Plays only while the latch is still clear, so if BreakWindow has already run, no sound
        // plays.
        if (FindObjectOfType<PlayerRay>().breakBool == false) {
            mySource.PlayOneShot(myClip, 1.0f);
        }
    }
    public void YouAreInCar() {
        FindObjectOfType<PlayerRay>().InCar = true;
        // A wardrobe marks the player as InCar without opening the fuel panel.
        if (!IamWardrobe) {
            FindObjectOfType<PlayerRay>().OpenFuelPanel();
        }
    }
    public void YouAreOutCar() {
        FindObjectOfType<PlayerRay>().YOU_ARE_OUT_CAR();
    }
    public void CarEnterSFX() {
        AudioManager.Instance.PlaySound(AudioManager.Instance.carEnter, 1f, 0f);
    }
    public void CarExitSFX() {
        AudioManager.Instance.PlaySound(AudioManager.Instance.carClose, 1f, 0f);
    }
    public void ScrewSFX() {
        AudioManager.Instance.PlaySound(AudioManager.Instance.screw, 1f, 0f);
    }
    public void WardrobeSlie() {
        // Plays the same clip twice, at 0.35 s and at 2 s after the call, so the two plays can
        // overlap.
        AudioManager.Instance.PlaySound(AudioManager.Instance.wardrobeSlide, 1f, 0.35f);
        AudioManager.Instance.PlaySound(AudioManager.Instance.wardrobeSlide, 1f, 2f);
    }
    public void SlideSFX() {
        AudioManager.Instance.PlaySound(AudioManager.Instance.ropeslide, 0.3f, 0f);
        AudioManager.Instance.PlaySound(AudioManager.Instance.fall, 1f, 2f);
    }
}
