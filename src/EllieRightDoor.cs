/*
 * Keeps the right door's Animator off until OPENRIGHTDOOR enables it, which lets its animation
 * start at that point.
 */
using UnityEngine;

public class EllieRightDoor : MonoBehaviour
{

    public Animator rightDoorAnim;

    void Start()
    {
        rightDoorAnim.enabled = false;
    }
    public void OPENRIGHTDOOR() {
        rightDoorAnim.enabled = true;
    }
}
