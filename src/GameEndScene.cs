/*
 * Hides three objects on start and offers parameterless calls that show CameraOpen, load the Menu
 * scene, or play the breath and hit clips through AudioManager.Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameEndScene : MonoBehaviour
{
    public GameObject CameraOpen;
    public GameObject otherDoor;
    public GameObject bgSound1;
    public GameObject bgSound2;
    void Start()
    {
        otherDoor.SetActive(false);
        bgSound1.SetActive(false);
        bgSound2.SetActive(false);
    }

    public void OpenCAMERA() {
        CameraOpen.SetActive(true);
    }
    public void LoadScene() {
        SceneManager.LoadScene("Menu");
    }

    public void BreathSong() {
        AudioManager.Instance.PlaySound(AudioManager.Instance.breath, 1f, 0f);
    }
    public void KickSong() {
        AudioManager.Instance.PlaySound(AudioManager.Instance.hit, 1f, 0f);
    }
}
