/*
 * Runs a first-person player's interactions by casting a short ray from the main camera every
 * frame and reacting to the tag or component it hits. Reactions include on-screen labels, item
 * pickup and swap, key locks, hiding spots, teleports, a fuel tank, batteries, doors and drawers.
 * Only one item is held at a time, tracked by myObj and the string myObjName. TakeItem, DropItem,
 * DropAndTake and AgainOpenAnim all branch on that string to switch the matching hand model and
 * fire the matching hand animator trigger. Entering a hiding spot, teleport or screw scene turns
 * off the camera, hand and controller, and the public OPEN_PLAYER_MOTOR and YOU_ARE_OUT_CAR turn
 * them back on and re-show the held item. A separate shotgun path spends a one-shot ammo count,
 * and fuel moves from gasolina (can carried) to fuel (tank filled).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.Utility;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerRay : MonoBehaviour
{
    /// <summary>
    /// Disabled whenever the player enters a teleport, hiding or screw scene, so movement stops;
    /// only OPEN_PLAYER_MOTOR and YOU_ARE_OUT_CAR enable it again.
    /// </summary>
    public FirstPersonController myController;
    /// <summary>
    /// Cached from Camera.main in Start and used as the origin and direction of both raycasts; its
    /// enabled flag is also switched off during the scenes that show another view.
    /// </summary>
    Camera cam;
    /// <summary>
    /// Result of the 4-unit interaction ray, kept as a field because DropAndTake reads it to find
    /// the item being swapped in.
    /// </summary>
    public RaycastHit hit;
    /// <summary>
    /// Mask shared by the interaction ray and the shotgun ray, so only objects on these layers can
    /// be labelled, used or shot.
    /// </summary>
    public LayerMask layer;
    /// <summary>
    /// Hand rig: item triggers such as "hammer" or "key2" are fired on it, and its GameObject is
    /// hidden during scenes.
    /// </summary>
    public Animator handAnim;
    /// <summary>
    /// Hand models, one per item name; exactly the one matching myObjName is shown while that item
    /// is held, and its position is where the item reappears when dropped.
    /// </summary>
    public GameObject flashlightHand;
    public GameObject HammerHand;
    public GameObject PadlockKey;
    public GameObject RustyKey;
    public GameObject IronKey;
    public GameObject ShotgunObj;
    public GameObject WooDooHand;
    public GameObject ScrewdriverHand;
    [Header("RealItem")]
    public GameObject flashlight;
    public GameObject hammer, padlock, rusty, iron, shotgun, woodoo, screw;
    public GameObject gasolinaIcon;
    bool takeableProcces, gasolina, helpText;
    [Space(10)]
    public Image crosshair;
    public GameObject takeBTN;
    /// <summary>
    /// crossBig is shown while the ray is on an object carrying a Crosshair component, crossNormal
    /// otherwise.
    /// </summary>
    public Sprite crossNormal, crossBig;
    public GameObject shotgunicon;
    public Text infoTxt, pressText;






    [Space(10)]
    public Transform enterHouseTeleportPoint;
    /// <summary>
    /// Targets for the window and fly teleports; the player moves to the position and the camera
    /// takes the rotation.
    /// </summary>
    public Transform exitHouseTeleportPoint,exitFlyTeleportPoint;
    /// <summary>
    /// Scene objects switched on for each transition; OPEN_PLAYER_MOTOR hides the window and fly
    /// ones, and YOU_ARE_OUT_CAR hides the car, trash and wardrobe ones.
    /// </summary>
    public GameObject WindowEnter,WindowExit,carEnter,flyDown,trashEnter,wardrobeEnter;
    public GameObject screwRight,screwLeft,canvas;
    /// <summary>
    /// Animators that start disabled or are enabled on use, and are turned off again by
    /// YOU_ARE_OUT_CAR.
    /// </summary>
    public Animator carDoorAnim,hideTrashAnim,wardrobeAnim, screwRightAnim,screwLeftAnim, fuelPointerAnim;


    public GameObject dropBTN;
    /// <summary>
    /// Set when entering the car, trash or wardrobe and cleared only by YOU_ARE_OUT_CAR; while set,
    /// those spots stop showing their "Enter" label.
    /// </summary>
    public bool hide;
    public Battery battery;
    public GameObject gasolinaBTN;
    /// <summary>
    /// Cleared only in YOU_ARE_OUT_CAR; while true, the car, trash and wardrobe branches also offer
    /// their exit prompt.
    /// </summary>
    [HideInInspector] public bool InCar;
    /// <summary>
    /// True once the tank has been filled; it hides the fill prompt from then on and lets
    /// OpenFuelPanel move the fuel pointer.
    /// </summary>
    bool fuel;
    public AudioSource myFootstepsAudio;
    /// <summary>
    /// Obj component read from the picked object; cleared together with myObjName on drop or WooDoo
    /// placement.
    /// </summary>
    Obj myObj;
    /// <summary>
    /// Name of the held item, or null or empty when nothing is held; every item branch in this
    /// class compares against this string, so names must match Obj.objName exactly.
    /// </summary>
    [HideInInspector] public string myObjName;

    /// <summary>
    /// Starts at 1; firing needs at least 1 and the ammo pickup needs less than 1, so the count
    /// moves only between 0 and 1.
    /// </summary>
    int ammo = 1;

    [HideInInspector]
    public bool breakBool;

    public GameObject gasolinaGauge,ammoIcon;


    /// <summary>
    /// Resets all prompts, icons and buttons, and sets myObjName to null so the first pickup takes
    /// the direct path in Update rather than the swap.
    /// </summary>
    private void Start()
    {
        gasolinaBTN.SetActive(false);
        dropBTN.SetActive(false);
        shotgunicon.SetActive(false);
        takeBTN.SetActive(false);
        fuel = false;

        myFootstepsAudio.enabled = true;
        gasolinaIcon.SetActive(false);
        gasolina = false;
        takeableProcces = true;
        carDoorAnim.enabled = false;
        cam = Camera.main;
        infoTxt.text = string.Empty;
        pressText.text = string.Empty;
        WindowEnter.SetActive(false);
        WindowExit.SetActive(false);
        flyDown.SetActive(false);
        myObjName = null;
        ammoIcon.SetActive(false);
        gasolinaGauge.SetActive(false);
    }
    /// <summary>
    /// Runs in a fixed order each frame: the shotgun check, then the interaction ray and its tag
    /// branches, then the drop button; tag branches are separate ifs, so each object reacts to the
    /// one tag it carries.
    /// </summary>
    void Update()
    {
        // Runs on every frame the shotgun is held, separately from the interaction ray, so the
        // player can fire at any time.
        if (myObjName == "Shotgun")
        {
            if (ammo >= 1)
            {
                ammoIcon.SetActive(true);
                shotgunicon.SetActive(true);
                // Fires only while the Skinny found in the scene is not dead; the search for it
                // runs on each press.
                if(CnControls.CnInputManager.GetButtonDown("shotgun")&&!FindObjectOfType<Skinny>().dead)
                {
                    // Spends the single round, so from the next frame the else branch hides both
                    // icons until ammo is picked up.
                    ammo -= 1;
                    shotgunicon.SetActive(false);
                    handAnim.SetTrigger("shotgunAttack");
                    AudioManager.Instance.PlaySound(AudioManager.Instance.shotgun, 1, 0);
                    RaycastHit shot;
                    // Uses a 24-unit range, six times the 4-unit interaction range; a hit on an
                    // object tagged "skinny" calls RagdollOn on the Skinny found by type.
                    if (Physics.Raycast(cam.transform.position, cam.transform.forward, out shot, 24, layer))
                    {
                        if (shot.transform != null)
                        {
                            if (shot.transform.CompareTag("skinny"))
                            {
                                FindObjectOfType<Skinny>().RagdollOn();
                            }
                        }
                    }
                }
            }
            else
            {
                ammoIcon.SetActive(false);
                shotgunicon.SetActive(false);
            }
        }


        // Interaction ray of 4 units along the camera's forward direction; on a miss the final
        // else resets the crosshair, labels and both buttons.
        if (Physics.Raycast(cam.transform.position, cam.transform.forward, out hit, 4, layer))
        {
            if (hit.transform != null)
            {
                // Only objects with a Crosshair component get the big crosshair and the take
                // button.
                if (hit.transform.GetComponent<Crosshair>() != null)
                {
                    crosshair.sprite = crossBig;
                    takeBTN.SetActive(true);

                }
                else
                {
                    // Clears the labels first; the tag branches below run after this and write
                    // their own labels in the same frame, so text stays only while a branch keeps
                    // setting it.
                    takeBTN.SetActive(false);
                    crosshair.sprite = crossNormal;
                    pressText.text = string.Empty;
                    infoTxt.text = string.Empty;



                }
                // The label always shows, but the prompt and the action need the Hammer in hand.
                if (hit.transform.CompareTag("plank"))
                {

                    infoTxt.text = "Break the wood";
                    if (myObjName != string.Empty && myObjName == "Hammer")
                    {
                        pressText.text = "Press E";
                        if (CnControls.CnInputManager.GetButtonDown("take"))
                        {
                            print("HİT THE PLANK");
                            FindObjectOfType<MainCoffin>().OpenPlank();
                            pressText.text = string.Empty;
                            infoTxt.text = string.Empty;
                        }
                    }
                   
                }
                if (hit.transform.CompareTag("Interact"))
                {
                    infoTxt.text = "Press The Button";
                    pressText.text = "Press E";
                    if (CnControls.CnInputManager.GetButtonDown("take"))
                    {
                        hit.transform.GetComponent<KeypadButton>().UseObject();
                        pressText.text = string.Empty;
                        infoTxt.text = string.Empty;
                    }

                }
                if (hit.transform.CompareTag("gasolina"))
                {
                    infoTxt.text = "Take The Gasolina";
                    pressText.text = "Press E";
                    // Only one can is carried: once gasolina is true, pressing take leaves the can
                    // in the world.
                    if (CnControls.CnInputManager.GetButtonDown("take") && !gasolina)
                    {
                        Destroy(hit.transform.gameObject);
                        gasolina = true;
                        gasolinaIcon.SetActive(true);
                        pressText.text = string.Empty;
                        infoTxt.text = string.Empty;
                    }
                }
                if (hit.transform.CompareTag("mainlock"))
                {
                    infoTxt.text = "Open the lock";
                    // Needs the Rusty Key; the branches for "key2" and "key3" follow the same
                    // pattern with the Padlock Key and Iron Key and their own lock objects.
                    if (myObjName != string.Empty && myObjName == "Rusty Key")
                    {
                        pressText.text = "Press E";
                        if (CnControls.CnInputManager.GetButtonDown("take"))
                        {
                            FindObjectOfType<MainCoffin>().OpenKeyLock();
                            pressText.text = string.Empty;
                            infoTxt.text = string.Empty;
                        }
                    }

                }
                if (hit.transform.CompareTag("interactWooDoo"))
                {
                    infoTxt.text = "Put the WooDoo";
                    if (myObjName != string.Empty && myObjName == "WooDoo")
                    {
                        pressText.text = "Press E";
                        if (CnControls.CnInputManager.GetButtonDown("take"))
                        {
                            // Placing the WooDoo uses it up: the held state is cleared and its
                            // hand model hidden, without spawning a world copy.
                            myObj = null;
                            myObjName = null;
                            WooDooHand.SetActive(false);
                            handAnim.SetTrigger("restart");
                            FindObjectOfType<WooDoor>().OpenWoodor();
                            pressText.text = string.Empty;
                            infoTxt.text = string.Empty;
                        }
                    }

                }
                if (hit.transform.CompareTag("ammo"))
                {
                    infoTxt.text = "Take the ammo";
                    if (myObjName != string.Empty && myObjName == "Shotgun")
                    {
                        pressText.text = "Press E";
                        // Reload works only when the gun is empty, so with 1 round the press does
                        // nothing and the ammo object stays.
                        if (CnControls.CnInputManager.GetButtonDown("take")&&ammo<1)
                        {
                            ammo += 1;
                            Destroy(hit.transform.gameObject);
                            handAnim.SetTrigger("shotgun");
                            AudioManager.Instance.PlaySound(AudioManager.Instance.shotgunreload, 1, 0);
                        }
                    }

                }
                if (hit.transform.CompareTag("key2"))
                {
                    infoTxt.text = "Open the lock";
                    if (myObjName != string.Empty && myObjName == "Padlock Key")
                    {
                        pressText.text = "Press E";
                        if (CnControls.CnInputManager.GetButtonDown("take"))
                        {
                            FindObjectOfType<UpstairsKeyLock>().OpenUpstairsLock();
                            pressText.text = string.Empty;
                            infoTxt.text = string.Empty;
                        }
                    }
                    
                }
                if (hit.transform.CompareTag("key3"))
                {
                    infoTxt.text = "Open the lock";
                    if (myObjName != string.Empty && myObjName == "Iron Key")
                    {
                        pressText.text = "Press E";
                        if (CnControls.CnInputManager.GetButtonDown("take"))
                        {
                            FindObjectOfType<IronKey>().OpenIronLock();
                            pressText.text = string.Empty;
                            infoTxt.text = string.Empty;
                        }
                    }
                    
                }
                // Enter and exit house hide the camera, hand and controller, show an overlay
                // object, then teleport; OPEN_PLAYER_MOTOR undoes all of this except the position.
                if (hit.transform.CompareTag("enterHouse"))
                {
                    infoTxt.text = "Enter House";
                    pressText.text = "Press E";
                    if (CnControls.CnInputManager.GetButtonDown("take"))
                    {
                        infoTxt.text = string.Empty;
                        pressText.text = string.Empty;

                        cam.enabled = false;
                        handAnim.gameObject.SetActive(false);
                        myController.enabled = false;

                        WindowEnter.SetActive(true);

                        transform.position = enterHouseTeleportPoint.position;
                        // Only the camera takes the target rotation; the player transform keeps
                        // its own rotation.
                        cam.transform.rotation = enterHouseTeleportPoint.rotation;
                    }

                }
                if (hit.transform.CompareTag("exitHouse"))
                {
                    infoTxt.text = "Exit House";
                    pressText.text = "Press E";
                    if (CnControls.CnInputManager.GetButtonDown("take"))
                    {
                        infoTxt.text = string.Empty;
                        pressText.text = string.Empty;

                        cam.enabled = false;
                        handAnim.gameObject.SetActive(false);
                        myController.enabled = false;

                        WindowExit.SetActive(true);

                        transform.position = exitHouseTeleportPoint.position;
                        cam.transform.rotation = exitHouseTeleportPoint.rotation;
                    }
                }
                // Needs no key press: looking at the object turns on its audio and destroys it
                // after 2.2 seconds. The ray may keep hitting it until then, and helpText stops
                // the text from repeating.
                if (hit.transform.CompareTag("help"))
                {
                    hit.transform.GetComponent<AudioSource>().enabled = true;
                    Destroy(hit.transform.gameObject, 2.20f);
                    if (!helpText)
                    {
                        helpText = true;
                        GameTextManager.Instance.SendText("I am here!", 2);
                    }

                }
                // The "Enter" label shows only while not hidden, but the take press below is not
                // gated by hide.
                if (hit.transform.CompareTag("carDoor"))
                {

                    if (!hide)
                    {
                        infoTxt.text = "Enter Car";
                        pressText.text = "Press E";
                    }
                    if (CnControls.CnInputManager.GetButtonDown("take"))
                    {
                        carDoorAnim.enabled = true;
                        carDoorAnim.SetBool("open", true);
                        infoTxt.text = string.Empty;
                        pressText.text = string.Empty;

                        cam.enabled = false;
                        handAnim.gameObject.SetActive(false);
                        myController.enabled = false;


                        carEnter.SetActive(true);
                        hide = true;
                        myFootstepsAudio.enabled = false;
                        //**********************FOR END*********************************//
                        FindObjectOfType<GameEndManager>().GameEnd();

                    }
                    // When InCar is true, one take press runs both blocks: the entry block sets
                    // "open" to true and this block then sets it back to false and hides the
                    // gauge.
                    if (InCar)
                    {
                        if (carDoorAnim.GetBool("open"))
                        {
                            infoTxt.text = "Exit Car";
                            pressText.text = "Press E";
                        }
                        if (CnControls.CnInputManager.GetButtonDown("take"))
                        {
                            infoTxt.text = string.Empty;
                            pressText.text = string.Empty;
                            carDoorAnim.SetBool("open", false);
                            gasolinaGauge.SetActive(false);
                        }
                    }
                }
                // Same enter and exit pattern as the car, driven by the trash animator's "hide"
                // bool. Exit also depends on InCar, and there is no GameEnd call.
                if (hit.transform.CompareTag("trash"))
                {

                    if (!hide)
                    {
                        infoTxt.text = "Enter Trash";
                        pressText.text = "Press E";
                    }
                    if (CnControls.CnInputManager.GetButtonDown("take"))
                    {
                        hideTrashAnim.enabled = true;
                        hideTrashAnim.SetBool("hide", true);
                        infoTxt.text = string.Empty;
                        pressText.text = string.Empty;

                        cam.enabled = false;
                        handAnim.gameObject.SetActive(false);
                        myController.enabled = false;


                        trashEnter.SetActive(true);
                        hide = true;
                        myFootstepsAudio.enabled = false;
                    }
                    if (InCar)
                    {
                        if (hideTrashAnim.GetBool("hide"))
                        {
                            infoTxt.text = "Exit Trash";
                            pressText.text = "Press E";
                        }
                        if (CnControls.CnInputManager.GetButtonDown("take"))
                        {
                            infoTxt.text = string.Empty;
                            pressText.text = string.Empty;
                            hideTrashAnim.SetBool("hide", false);
                        }
                    }
                }
                if(hit.transform.CompareTag("Batt"))
                {
                    infoTxt.text = "Take Battery";
                    pressText.text = "Press E";
                    if (CnControls.CnInputManager.GetButtonDown("take"))
                    {
                        // Adds the battery's amount and caps the total at 50; for example, 40 plus
                        // 25 gives 65, which is stored as 50.
                        battery.Capacity += hit.transform.GetComponent<BatCapacity>().BattCapacity;
                        if(battery.Capacity> 50)
                        {
                            battery.Capacity = 50;
                        }

                        Destroy(hit.transform.gameObject);
                    }
                }
                // The label shows for any held item, but the scene starts only with the
                // Screwdriver. This is also the only branch that hides the whole canvas, which
                // YOU_ARE_OUT_CAR shows again.
                if (hit.transform.CompareTag("screw1"))
                {
                    infoTxt.text = "Screw off";
                    pressText.text = "Press E";
                    if (CnControls.CnInputManager.GetButtonDown("take")&&myObjName=="Screwdriver")
                    {

                        canvas.SetActive(false);
                        infoTxt.text = string.Empty;
                        pressText.text = string.Empty;

                        cam.enabled = false;
                        handAnim.gameObject.SetActive(false);
                        myController.enabled = false;

                        screwRightAnim.enabled = true;
                        screwRight.SetActive(true);
                        myFootstepsAudio.enabled = false;

                        
                    }
                }
                // Mirrors "screw1" for the left screw, using the screwLeft object and animator.
                if (hit.transform.CompareTag("screw2"))
                {
                    infoTxt.text = "Screw off";
                    pressText.text = "Press E";
                    if (CnControls.CnInputManager.GetButtonDown("take") && myObjName == "Screwdriver")
                    {

                        canvas.SetActive(false);
                        infoTxt.text = string.Empty;
                        pressText.text = string.Empty;

                        cam.enabled = false;
                        handAnim.gameObject.SetActive(false);
                        myController.enabled = false;

                        screwLeftAnim.enabled = true;
                        screwLeft.SetActive(true);
                        myFootstepsAudio.enabled = false;
                    }
                }

                // Shows only while the can is carried and the tank is not yet filled, and it
                // listens on the separate "gasolina" button instead of "take".
                if (hit.transform.CompareTag("pickup")&& !fuel && gasolina)
                {
                    infoTxt.text = "Fill up the tank";
                    pressText.text = "Press E";

                    gasolinaBTN.SetActive(true);
                    if (CnControls.CnInputManager.GetButtonDown("gasolina")&& gasolina == true)
                    {
                        infoTxt.text = string.Empty;
                        pressText.text = string.Empty;
                        gasolinaIcon.SetActive(false);
                        // gasolina stays true after filling; fuel now being true is what keeps
                        // this branch from showing again.
                        fuel = true;
                        //**********************FOR END*********************************//
                        FindObjectOfType<GameEndManager>().gasolinaFuel = true;
                        gasolinaBTN.SetActive(false);
                    }

                }
                else
                {
                    // Hides the fill button on every hit that is not a usable pickup, so it never
                    // stays visible after looking away.
                    gasolinaBTN.SetActive(false);
                }
                if (hit.transform.CompareTag("wardrobe"))
                {

                    // Same enter and exit pattern as the car, driven by the wardrobe animator's
                    // "open" bool.
                    if (!hide)
                    {
                        infoTxt.text = "Enter Wardrobe";
                        pressText.text = "Press E";
                    }
                    if (CnControls.CnInputManager.GetButtonDown("take"))
                    {
                        wardrobeAnim.enabled = true;
                        wardrobeAnim.SetBool("open", true);
                        infoTxt.text = string.Empty;
                        pressText.text = string.Empty;

                        cam.enabled = false;
                        handAnim.gameObject.SetActive(false);
                        myController.enabled = false;


                        wardrobeEnter.SetActive(true);
                        hide = true;
                        myFootstepsAudio.enabled = false;
                    }
                    if (InCar)
                    {
                        if (wardrobeAnim.GetBool("open"))
                        {
                            infoTxt.text = "Exit Wardrobe";
                            pressText.text = "Press E";
                        }
                        if (CnControls.CnInputManager.GetButtonDown("take"))
                        {
                            infoTxt.text = string.Empty;
                            pressText.text = string.Empty;
                            wardrobeAnim.SetBool("open", false);
                        }
                    }
                }





                // Teleports like the house entrances; OPEN_PLAYER_MOTOR hides flyDown and restores
                // control.
                if (hit.transform.CompareTag("fly"))
                {
                    infoTxt.text = "Fly Down";
                    pressText.text = "Press E";
                    if (CnControls.CnInputManager.GetButtonDown("take"))
                    {
                        infoTxt.text = string.Empty;
                        pressText.text = string.Empty;

                        cam.enabled = false;
                        handAnim.gameObject.SetActive(false);
                        myController.enabled = false;

                        flyDown.SetActive(true);

                        transform.position = exitFlyTeleportPoint.position;
                        cam.transform.rotation = exitFlyTeleportPoint.rotation;
                    }

                }
                // Any Obj shows its own name as the label. With empty hands (myObjName exactly
                // null) the item is taken at once; otherwise the held item is swapped for it, at
                // most once per 0.5 seconds.
                if (hit.transform.GetComponent<Obj>() != null)
                {
                    infoTxt.text = hit.transform.GetComponent<Obj>().objName;
                    pressText.text = "Press E";
                    if (CnControls.CnInputManager.GetButtonDown("take"))
                    {
                        if (myObjName == null)
                        {
                            myObj = hit.transform.GetComponent<Obj>();
                            myObjName = myObj.objName;
                            TakeItem();
                            infoTxt.text = string.Empty;
                            pressText.text = string.Empty;
                            Destroy(hit.transform.gameObject);
                        }
                        else if (takeableProcces)
                        {
                            // The coroutine runs synchronously up to its first yield, so the drop,
                            // take and Destroy happen this frame while hit still points at the new
                            // item; the flag then holds off the next swap until the wait ends.
                            StartCoroutine(DropAndTake());
                            takeableProcces = false;
                        }
                    }
                }
                //DOOR
                if (hit.transform.GetComponent<Door>() != null)
                {
                    Door door = hit.transform.GetComponent<Door>();
                    // A missing animator skips the Open/Close label here, and an unlocked door
                    // without one does nothing on take.
                    if(door.anim != null)
                    {
                        if (door.anim.GetBool("open"))
                        {
                            infoTxt.text = "Close";
                        }
                        else
                        {
                            infoTxt.text = "Open";
                        }
                    }
                    
                    pressText.text = "Press E";
                    if (CnControls.CnInputManager.GetButtonDown("take"))
                    {
                        pressText.text = string.Empty;
                        // Locked doors only play the locked sound, whether or not they have an
                        // animator.
                        if (!door.locked && door.anim != null)
                        {

                            // Toggles the animator's "open" bool and picks a sound from the door's
                            // flags in priority order: wardrobe, then coffin (open only), fence,
                            // metal. Closing a wardrobe waits 1.75 seconds; a plain door opens
                            // with either of two sounds, chosen with about even odds by
                            // Random.value.
                            if (door.anim.GetBool("open"))
                            {
                                door.anim.SetBool("open", false);
                                if (door.wardrobe)
                                {
                                    AudioManager.Instance.PlaySound(AudioManager.Instance.wardrobeClose, 1, 1.75f);
                                }
                                else if (door.fence)
                                {
                                    AudioManager.Instance.PlaySound(AudioManager.Instance.fenceopenclose, 1, 0f);
                                }
                                else if (door.metal)
                                {
                                    AudioManager.Instance.PlaySound(AudioManager.Instance.metalDoorClose, 1, 0f);
                                }
                                else
                                {
                                    AudioManager.Instance.PlaySound(AudioManager.Instance.closeDoor, 1, 0f);
                                }
                            }
                            else
                            {
                                door.anim.SetBool("open", true);
                                if (door.wardrobe)
                                {
                                    AudioManager.Instance.PlaySound(AudioManager.Instance.wardrobeOpen, 1, 0f);
                                }
                                else if (door.coffin)
                                {
                                    AudioManager.Instance.PlaySound(AudioManager.Instance.coffinOpen, 1, 0f);
                                }
                                else if (door.fence)
                                {
                                    AudioManager.Instance.PlaySound(AudioManager.Instance.fenceopenclose, 1, 0f);
                                }
                                else if (door.metal)
                                {
                                    AudioManager.Instance.PlaySound(AudioManager.Instance.metalDoorOpen, 1, 0f);
                                }
                                else if(Random.value > 0.5f)
                                {
                                    AudioManager.Instance.PlaySound(AudioManager.Instance.openDoor, 1, 0f);
                                }
                                else
                                {
                                    AudioManager.Instance.PlaySound(AudioManager.Instance.openDoor2, 1, 0f);
                                }
                            }
                        }
                        else if (door.locked)
                        {
                            AudioManager.Instance.PlaySound(AudioManager.Instance.doorLocked, 1, 0f);
                        }
                    }
                }
                //DRAWER
                if (hit.transform.GetComponent<Drawer>() != null)
                {
                    Drawer drawer = hit.transform.GetComponent<Drawer>();
                    // The open and close flags are always written as opposites, and each press
                    // flips both and plays the matching sound.
                    if (drawer.open)
                    {
                        infoTxt.text = "Close";
                        pressText.text = "Press E";
                    }
                    else
                    {
                        infoTxt.text = "Open";
                        pressText.text = "Press E";
                    }
                    if (CnControls.CnInputManager.GetButtonDown("take"))
                    {
                        if (drawer.open)
                        {
                            drawer.open = false;
                            drawer.close = true;
                            AudioManager.Instance.PlaySound(AudioManager.Instance.closeDrawer, 1, 0f);
                        }
                        else
                        {
                            drawer.open = true;
                            drawer.close = false;
                            AudioManager.Instance.PlaySound(AudioManager.Instance.openDrawer, 1, 0f);
                        }
                    }
                }
                //** Throw Drawer ***/
                if (hit.transform.CompareTag("throwDrawer"))
                {
                    infoTxt.text = "Distribute";
                    pressText.text = "Press E";
                    if (CnControls.CnInputManager.GetButtonDown("take"))
                    {
                        AudioManager.Instance.PlaySound(AudioManager.Instance.hitDrawer, 1, 0f);
                        infoTxt.text = string.Empty;
                        pressText.text = string.Empty;
                        hit.transform.tag = "Untagged";
                        hit.transform.GetComponent<Animator>().SetTrigger("hit");
                    }
                }

            }
            else
            {
                // Reached when the ray hits but returns no transform; clears the same state as a
                // full miss.
                crosshair.sprite = crossNormal;
                infoTxt.text = string.Empty;
                pressText.text = string.Empty;
                takeBTN.SetActive(false);
                gasolinaBTN.SetActive(false);
            }
        }
        else
        {
            crosshair.sprite = crossNormal;
            infoTxt.text = string.Empty;
            pressText.text = string.Empty;
            takeBTN.SetActive(false);
            gasolinaBTN.SetActive(false);
        }










        // A null name also passes this test, so the button is turned on and a drop press reaches
        // DropItem, which then only plays its sound; the check below hides the button again within
        // the same frame.
        if (myObjName != string.Empty)
        {
            dropBTN.SetActive(true);
            if (CnControls.CnInputManager.GetButtonDown("drop"))
            {
                DropItem();
            }
        }
        if (myObjName == string.Empty || myObjName == null)
        {
            dropBTN.SetActive(false);
        }
    }

    /// <summary>
    /// Swaps the held item for the one under the crosshair. The old item is spawned at its hand
    /// model's position and that model hidden, then the new item's model is shown and its trigger
    /// fired. Finally the new item's object is destroyed, and after 0.5 seconds further swaps are
    /// allowed again.
    /// </summary>
    IEnumerator DropAndTake()
    {
        AudioManager.Instance.PlaySound(AudioManager.Instance.dropItem,1,0);

        // Matches the old item by name and spawns its world copy at the hand model's position, as
        // DropItem does.
        if (myObj.objName == "Flashlight")
        {
            flashlightHand.SetActive(false);
            Instantiate(flashlight, flashlightHand.transform.position, Quaternion.identity);
        }
        if (myObjName == "Hammer")
        {
            HammerHand.SetActive(false);
            Instantiate(hammer, HammerHand.transform.position, Quaternion.identity);
        }
        if (myObjName == "Padlock Key")
        {
            PadlockKey.SetActive(false);
            Instantiate(padlock, PadlockKey.transform.position, Quaternion.identity);

        }
        if (myObjName == "Iron Key")
        {
            IronKey.SetActive(false);
            Instantiate(iron, IronKey.transform.position, Quaternion.identity);

        }
        if (myObjName == "Rusty Key")
        {
            RustyKey.SetActive(false);
            Instantiate(rusty, RustyKey.transform.position, Quaternion.identity);

        }
        if (myObjName == "Shotgun")
        {
            ShotgunObj.SetActive(false);
            Instantiate(shotgun, ShotgunObj.transform.position, Quaternion.identity);
            shotgunicon.SetActive(false);
            ammoIcon.SetActive(false);
        }
        if (myObjName == "WooDoo")
        {
            WooDooHand.SetActive(false);
            Instantiate(woodoo, WooDooHand.transform.position, Quaternion.identity);

        }
        if (myObjName == "Screwdriver")
        {
            ScrewdriverHand.SetActive(false);
            Instantiate(screw, ScrewdriverHand.transform.position, Quaternion.identity);

        }
        myObj = null;
        myObjName = string.Empty;
        // Reads the new item from hit, which still points at the object under the crosshair
        // because this part runs inside the StartCoroutine call.
        myObj = hit.transform.GetComponent<Obj>();
        myObjName = myObj.objName;

        if (myObjName == "Flashlight")
        {
            flashlightHand.SetActive(true);
            handAnim.SetTrigger("flashlight");
        }
        if (myObjName == "Hammer")
        {
            HammerHand.SetActive(true);
            handAnim.SetTrigger("hammer");
        }
        if (myObjName == "Padlock Key")
        {
            PadlockKey.SetActive(true);
            handAnim.SetTrigger("key");

        }
        if (myObjName == "Iron Key")
        {
            IronKey.SetActive(true);
            handAnim.SetTrigger("key2");

        }
        if (myObjName == "Rusty Key")
        {
            RustyKey.SetActive(true);
            handAnim.SetTrigger("key3");
        }
        if (myObjName == "Shotgun")
        {
            ShotgunObj.SetActive(true);
            handAnim.SetTrigger("shotgun");
            // Picking up the shotgun by swap also plays the reload sound, which the direct
            // TakeItem path does not.
            AudioManager.Instance.PlaySound(AudioManager.Instance.shotgunreload, 1, 0);
        }
        if (myObjName == "WooDoo")
        {
            WooDooHand.SetActive(true);
            handAnim.SetTrigger("woodoo");

        }
        if (myObjName == "Screwdriver")
        {
            ScrewdriverHand.SetActive(true);
            handAnim.SetTrigger("screwdriver");
        }
        // Delayed 0.4 seconds so it follows the drop sound played at the start.
        AudioManager.Instance.PlaySound(AudioManager.Instance.takeItem, 1, 0.4f);
        pressText.text = string.Empty;
        infoTxt.text = string.Empty;
        // Destroyed only after its Obj data was copied into myObj and myObjName above.
        Destroy(hit.transform.gameObject);
        // Re-enables swapping after half a second; until then repeated take presses on an Obj do
        // nothing.
        yield return new WaitForSeconds(0.5f);
        takeableProcces = true;
    }
    /// <summary>
    /// Plays the take sound and shows the hand model and trigger for the name already stored in
    /// myObjName. A name matching none of these still counts as held but shows no hand model.
    /// </summary>
    public void TakeItem()
    {
        AudioManager.Instance.PlaySound(AudioManager.Instance.takeItem, 1, 0);

        if (myObjName == "Flashlight")
        {
            flashlightHand.SetActive(true);
            handAnim.SetTrigger("flashlight");
        }
        if (myObjName == "Hammer")
        {
            HammerHand.SetActive(true);
            handAnim.SetTrigger("hammer");
        }
        if (myObjName == "Padlock Key")
        {
            PadlockKey.SetActive(true);
            handAnim.SetTrigger("key");

        }
        if (myObjName == "Iron Key")
        {
            IronKey.SetActive(true);
            handAnim.SetTrigger("key2");
        }
        if (myObjName == "Rusty Key")
        {
            RustyKey.SetActive(true);
            handAnim.SetTrigger("key3");
        }
        if (myObjName == "Shotgun")
        {
            ShotgunObj.SetActive(true);
            handAnim.SetTrigger("shotgun");
        }
        if (myObjName == "WooDoo")
        {
            WooDooHand.SetActive(true);
            handAnim.SetTrigger("woodoo");

        }
        if (myObjName == "Screwdriver")
        {
            ScrewdriverHand.SetActive(true);
            handAnim.SetTrigger("screwdriver");
        }
    }
    /// <summary>
    /// Puts the held item back into the world at its hand model's position. The drop sound plays
    /// even when nothing is held, but state only changes while a name is held.
    /// </summary>
    public void DropItem()
    {
        AudioManager.Instance.PlaySound(AudioManager.Instance.dropItem, 1, 0);
        if (!string.IsNullOrEmpty(myObjName))
        {


            // Each item is matched by name and spawned back at its hand model's position; the
            // shotgun also hides its two icons.
            if (myObj.objName == "Flashlight")
            {
                flashlightHand.SetActive(false);
                Instantiate(flashlight, flashlightHand.transform.position, Quaternion.identity);
            }
            if (myObjName == "Hammer")
            {
                HammerHand.SetActive(false);
                Instantiate(hammer, HammerHand.transform.position, Quaternion.identity);
            }
            if (myObjName == "Padlock Key")
            {
                PadlockKey.SetActive(false);
                Instantiate(padlock, PadlockKey.transform.position, Quaternion.identity);

            }
            if (myObjName == "Iron Key")
            {
                IronKey.SetActive(false);
                Instantiate(iron, IronKey.transform.position, Quaternion.identity);

            }
            if (myObjName == "Rusty Key")
            {
                RustyKey.SetActive(false);
                Instantiate(rusty, RustyKey.transform.position, Quaternion.identity);
            }
            if (myObjName == "Shotgun")
            {
                ShotgunObj.SetActive(false);
                Instantiate(shotgun, ShotgunObj.transform.position, Quaternion.identity);
                shotgunicon.SetActive(false);
                ammoIcon.SetActive(false);
            }
            if (myObjName == "WooDoo")
            {
                WooDooHand.SetActive(false);
                Instantiate(woodoo, WooDooHand.transform.position, Quaternion.identity);
            }
            if (myObjName == "Screwdriver")
            {
                ScrewdriverHand.SetActive(false);
                Instantiate(screw, ScrewdriverHand.transform.position, Quaternion.identity);
            }

            myObj = null;
            myObjName = null;
            // Fires the same "restart" trigger used when the WooDoo is placed, once no item is
            // held.
            handAnim.SetTrigger("restart");
        }
    }
    /// <summary>
    /// Undoes the house and fly teleports: turns the camera, controller and hand back on and hides
    /// all three overlay objects. It then re-fires the held item's hand trigger, because the hand
    /// object was switched off during the scene.
    /// </summary>
    public void OPEN_PLAYER_MOTOR()
    {
        cam.enabled = true;
        myController.enabled = true;
        WindowEnter.SetActive(false);
        WindowExit.SetActive(false);
        flyDown.SetActive(false);
        handAnim.gameObject.SetActive(true);
        AgainOpenAnim();
    }
    /// <summary>
    /// Leaves every hiding and screw scene at once, whichever was entered. It restores the camera,
    /// controller, hand, canvas and footsteps, clears hide and InCar, disables the animators and
    /// hides their scene objects.
    /// </summary>
    public void YOU_ARE_OUT_CAR()
    {
        print("I am started ");
        cam.enabled = true;
        myController.enabled = true;
        handAnim.gameObject.SetActive(true);
        carEnter.SetActive(false);
        hide = false;
        InCar = false;
        carDoorAnim.enabled = false;
        hideTrashAnim.enabled = false;
        wardrobeAnim.enabled = false;
        trashEnter.SetActive(false);
        wardrobeEnter.SetActive(false);
        screwRightAnim.enabled = false;
        screwRight.SetActive(false);
        screwLeftAnim.enabled = false;
        screwLeft.SetActive(false);
        canvas.SetActive(true);
        myFootstepsAudio.enabled = true;
        AgainOpenAnim();
    }
    /// <summary>
    /// Same name-to-model mapping as TakeItem, without the sound, used when the hand object comes
    /// back after a scene.
    /// </summary>
    void AgainOpenAnim()
    {
        if (myObjName == "Flashlight")
        {
            flashlightHand.SetActive(true);
            handAnim.SetTrigger("flashlight");
        }
        if (myObjName == "Hammer")
        {
            HammerHand.SetActive(true);
            handAnim.SetTrigger("hammer");
        }
        if (myObjName == "Padlock Key")
        {
            PadlockKey.SetActive(true);
            handAnim.SetTrigger("key");

        }
        if (myObjName == "Iron Key")
        {
            IronKey.SetActive(true);
            handAnim.SetTrigger("key2");

        }
        if (myObjName == "Rusty Key")
        {
            RustyKey.SetActive(true);
            handAnim.SetTrigger("key3");
        }
        if (myObjName == "Shotgun")
        {
            ShotgunObj.SetActive(true);
            handAnim.SetTrigger("shotgun");
        }
        if (myObjName == "WooDoo")
        {
            WooDooHand.SetActive(true);
            handAnim.SetTrigger("woodoo");

        }
        if (myObjName == "Screwdriver")
        {
            ScrewdriverHand.SetActive(true);
            handAnim.SetTrigger("screwdriver");
        }
    }
    /// <summary>
    /// Always shows the gauge, but the pointer's "fuel" trigger fires only once the tank has been
    /// filled; the car exit press hides the gauge again.
    /// </summary>
    public void OpenFuelPanel()
    {
        gasolinaGauge.SetActive(true);
        if (fuel)
        {
            fuelPointerAnim.SetTrigger("fuel");
        }

    }
}
