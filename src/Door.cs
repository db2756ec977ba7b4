/*
 * Holds a door's Animator, its locked state and which kind of door it is.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public Animator anim;
    public bool locked;
    public bool wardrobe, coffin, fence, metal;
}
