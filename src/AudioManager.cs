/*
 * A singleton holds a set of clips and one AudioSource. PlaySound queues a clip through a
 * coroutine that waits for the delay and then plays it. Instance becomes usable only after this
 * Start has run, which also queues the alarm clip for half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour {
    /// <summary>
    /// Set unconditionally in Start, so if several AudioManagers exist, the last one started is the
    /// one used.
    /// </summary>
    public static AudioManager Instance;

    public AudioSource mySource;

    public AudioClip openDrawer;
    public AudioClip closeDrawer;

    public AudioClip openDoor;
    public AudioClip openDoor2;
    public AudioClip closeDoor;

    public AudioClip doorLocked;
    public AudioClip takeItem;

    public AudioClip wardrobeOpen;
    public AudioClip wardrobeClose;

    public AudioClip coffinOpen;

    public AudioClip keyUnlock;

    public AudioClip swoosh;

    public AudioClip breakwood;
    public AudioClip hitDrawer;

    public AudioClip carEnter;
    public AudioClip carClose;
    public AudioClip screw;
    public AudioClip wardrobeSlide;
    public AudioClip fenceopenclose;
    public AudioClip metalDoorClose;
    public AudioClip metalDoorOpen;
    public AudioClip shotgun;
    public AudioClip shotgunreload;
    public AudioClip ropeslide;
    public AudioClip fall;
    public AudioClip hit;
    public AudioClip slenderSpook;
    public AudioClip breath;
    public AudioClip alarm;
    public AudioClip dropItem;

    private void Start() {
        Instance = this;
        PlaySound(alarm, 1f, 0.5F);
    }
    /// <summary>
    /// Each call starts its own coroutine on this component, so several queued sounds can be
    /// pending at once.
    /// </summary>
    public void PlaySound(AudioClip myClip, float volume = 1.0f, float delay = 0f) {
        StartCoroutine(StartSound(myClip, volume, delay));
    }

    IEnumerator StartSound(AudioClip myClip, float volume = 1.0f, float delay = 0f) {
        yield return new WaitForSeconds(delay);
        // PlayOneShot mixes over sounds already playing on mySource instead of replacing them.
        mySource.PlayOneShot(myClip, volume);
    }



}
