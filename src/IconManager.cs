/*
 * Each frame copies PlayerRay.myObjName into a text label, picks a sprite by exact name match, and
 * opens or closes the icon animator depending on whether a name is set. A name with no match keeps
 * the previous sprite.
 */
using UnityEngine;
using UnityEngine.UI;
public class IconManager : MonoBehaviour
{
    public Animator iconAnimator;
    public Sprite key,hammer, screw, woodoo, flashlight, shotgun; 
    PlayerRay playerRay;
    bool scriptsRun;
    public Image iconImage;
    public Text iconName;
    void Start()
    {
        scriptsRun = true;
        // Looked up once, so the per-frame code needs a PlayerRay to exist in the scene when this
        // starts.
        playerRay = FindObjectOfType<PlayerRay>();
    }

    void Update()
    {
        iconName.text = playerRay.myObjName;
       
        if (playerRay.myObjName == "Flashlight") {
            iconImage.sprite = flashlight;
        }
        if (playerRay.myObjName == "Hammer") {
            iconImage.sprite = hammer;
        }
        // Three key names share the same sprite.
        if (playerRay.myObjName == "Padlock Key") {
            iconImage.sprite = key;
        }
        if (playerRay.myObjName == "Iron Key") {
            iconImage.sprite = key;
        }
        
        if (playerRay.myObjName == "Rusty Key") {
            iconImage.sprite = key;
        }
        if (playerRay.myObjName == "Shotgun") {
            iconImage.sprite = shotgun;
        }
        if (playerRay.myObjName == "WooDoo") {
            iconImage.sprite = woodoo;
        }
        if (playerRay.myObjName == "Screwdriver") {
            iconImage.sprite = screw;
        }
        // Only null closes the icon; an empty string still counts as a name and keeps it open.
        if (playerRay.myObjName == null) {
            iconAnimator.SetBool("open", false);
        }    
        else {
            iconAnimator.SetBool("open", true);
        }

    }
}
