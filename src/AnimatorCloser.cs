/*
 * Disables the Animator on this GameObject when CLOSE_ANIMATION is called.
 */
using UnityEngine;

public class AnimatorCloser : MonoBehaviour {
    public void CLOSE_ANIMATION() {
        GetComponent<Animator>().enabled = false;
    }
}
