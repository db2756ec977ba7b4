/*
 * Registers three scene builders, Menu, Game and FinalScene, in that order, so Menu is build index
 * 0 and Game is index 1, the index Menu gives its SceneLoader. Each builder makes the scene's
 * objects, adds components and sets their fields directly, private ones through reflection. The
 * Spot and Point helpers share a running counter that places each new object 10 units farther
 * along x. Game resets that counter, so every load gives the same layout. Game builds its parts in
 * order, since later parts point at objects made earlier, such as the player, canvas, fader and
 * footsteps source.
 */
using System;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

// Builds the game's scenes in code, with the objects, components, tags, positions and field values
// that the scene files would hold. Everything the player can look at stands on a row of its own
// spot, 10 units apart, so that a look hits only the one looked at.
public static class Scenes
{
    /// <summary>
    /// Counter behind Spot and Point. It is raised before use, so the first spot sits at x = 10 and
    /// the second at x = 20. Only Game uses it.
    /// </summary>
    static int spot;

    public static void Register()
    {
        // Registration order is build order in the engine, so this order decides which scene
        // Menu's scene index of 1 loads.
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Game", Game);
        Engine.AddScene("FinalScene", FinalScene);
    }

    static GameObject Make(string name, Vector3 at = default, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        // Position is local, so with a parent it is an offset: the hand sits 0.6 right, 0.6 down
        // and 0.5 ahead of the camera.
        GameObject g = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            g.transform.parent = parent.transform;
        }
        g.transform.localPosition = at;
        g.SetActive(active);
        return g;
    }

    static GameObject Spot(string name, string tag = "Untagged", bool active = true)
    {
        // The Collider lets rays hit the object. The pre-increment keeps any two spots from ever
        // sharing an x.
        GameObject g = Make(name, new Vector3(10f * ++spot, 0f, 0f), active: active, tag: tag);
        g.AddComponent<Collider>();
        return g;
    }

    /// <summary>
    /// Points draw on the same counter as spots, so they never land on a lookable object's x. The z
    /// value moves them off the row, as the teleport targets at z = -10 show.
    /// </summary>
    static Transform Point(string name, float z = 0f) => Make(name, new Vector3(10f * ++spot, 0f, z)).transform;

    static Text Label(string name, GameObject parent, bool active = true) => Make(name, parent: parent, active: active).AddComponent<Text>();

    static Animator Anim(GameObject g) => g.AddComponent<Animator>();

    /// <summary>
    /// Unlike a spot, a character goes at a given position off the row and gets a Rigidbody, an
    /// Animator and a NavMeshAgent as well as a Collider.
    /// </summary>
    static GameObject Character(string name, Vector3 at, bool active, string tag = "Untagged")
    {
        GameObject g = Make(name, at, active: active, tag: tag);
        g.AddComponent<Collider>();
        g.AddComponent<Rigidbody>();
        Anim(g);
        g.AddComponent<NavMeshAgent>();
        return g;
    }

    /// <summary>
    /// Wraps one callback in a UnityEvent, so invoking the component's event field runs that
    /// callback.
    /// </summary>
    static UnityEvent Event(UnityAction call)
    {
        UnityEvent e = new UnityEvent();
        e.AddListener(call);
        return e;
    }

    // Sets each of the target's public fields of type T to a new one named after the field.
    static void Fill<T>(object target, Func<string, T> make)
    {
        // GetFields with no flags gives only public fields, so private fields are never filled
        // this way.
        foreach (FieldInfo field in target.GetType().GetFields())
        {
            // Only an exact type match counts: filling with a GameObject maker sets GameObject
            // fields but leaves Transform or Component fields alone.
            if (field.FieldType == typeof(T))
            {
                field.SetValue(target, make(field.Name));
            }
        }
    }

    static void Audio()
    {
        // Every public AudioClip field of the manager gets an empty clip named after that field.
        AudioManager audio = Make("AudioManager").AddComponent<AudioManager>();
        // mySource is set by hand because Fill here covers only AudioClip fields.
        audio.mySource = audio.gameObject.AddComponent<AudioSource>();
        Fill(audio, name => new AudioClip { name = name });
    }

    public static void Menu()
    {
        // The MainCamera tag is what Camera.main looks for.
        GameObject camera = Make("Main Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraQualitySettings>();
        SceneLoader loader = Make("SceneLoader").AddComponent<SceneLoader>();
        // Unity's serializer sets these private [SerializeField] fields from the scene file.
        typeof(SceneLoader).GetField("scene", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(loader, 1);
        // Both lookups need the exact private field names. If a name changes, GetField returns
        // null and SetValue throws a NullReferenceException.
        typeof(SceneLoader).GetField("loadingText", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(loader, Label("LoadingText", Make("Canvas")));
        Make("Play").AddComponent<StartGameTime>();
        Make("IAPManager").AddComponent<IAPManager>();
    }

    public static void FinalScene()
    {
        Audio();
        // Fill must run first: it gives each public GameObject field a new empty object named
        // after the field, and the next lines add components to those objects.
        GameEndScene end = Make("GameEndScene").AddComponent<GameEndScene>();
        Fill(end, name => Make(name));
        end.CameraOpen.AddComponent<Camera>();
        // The opening camera starts inactive, so its Camera does not run until something turns it
        // on.
        end.CameraOpen.SetActive(false);
        end.bgSound1.AddComponent<AudioSource>();
        end.bgSound2.AddComponent<AudioSource>();
    }

    public static void Game()
    {
        // Without this reset, a second load of Game would go on counting from the first load and
        // shift every spot.
        spot = 0;
        Audio();
        GameObject canvas = Make("Canvas");
        GameTextManager texts = Make("GameTextManager").AddComponent<GameTextManager>();
        // The message label is a child of the panel, so hiding the panel hides the message too.
        texts.txtObj = Make("MessagePanel", parent: canvas);
        texts.txtText = Label("Message", texts.txtObj);

        // The player: the camera at his centre, the hand below and to the right of the view.
        GameObject player = Make("Player", new Vector3(0f, 0f, -20f), tag: "Player");
        player.AddComponent<Collider>();
        FirstPersonController controller = player.AddComponent<FirstPersonController>();
        AudioSource footsteps = player.AddComponent<AudioSource>();
        // The camera is the player's child, so Go's move of the body carries the view along; Go
        // then turns the camera itself, finding it through its tag.
        GameObject view = Make("Main Camera", parent: player, tag: "MainCamera");
        Camera camera = view.AddComponent<Camera>();
        Blur blur = view.AddComponent<Blur>();
        GameObject hand = Make("Hand", new Vector3(0.6f, -0.6f, 0.5f), view);
        PlayerRay ray = player.AddComponent<PlayerRay>();
        ray.myController = controller;
        // -1 has every bit set, so as a layer mask it takes in every layer.
        ray.layer = -1;
        ray.handAnim = Anim(hand);
        ray.myFootstepsAudio = footsteps;
        // Each held item starts inactive under the hand.
        ray.flashlightHand = Make("FlashlightHand", parent: hand, active: false);
        ray.HammerHand = Make("HammerHand", parent: hand, active: false);
        ray.PadlockKey = Make("PadlockKeyHand", parent: hand, active: false);
        ray.RustyKey = Make("RustyKeyHand", parent: hand, active: false);
        ray.IronKey = Make("IronKeyHand", parent: hand, active: false);
        ray.ShotgunObj = Make("ShotgunHand", parent: hand, active: false);
        ray.WooDooHand = Make("WooDooHand", parent: hand, active: false);
        ray.ScrewdriverHand = Make("ScrewdriverHand", parent: hand, active: false);
        // The battery sits on the flashlight hand, so it starts inactive with that object. Its
        // capacity begins at 40.
        ray.battery = ray.flashlightHand.AddComponent<Battery>();
        ray.battery.Capacity = 40f;

        // Items: a prefab (not in the world) to drop copies of, and the one lying in the world.
        GameObject Item(string name, string objName, bool prefab = false)
        {
            // A prefab still takes a spot but is inactive, so it can be neither found by name nor
            // hit. World items are active.
            GameObject g = Spot(name, active: !prefab);
            g.AddComponent<Obj>().objName = objName;
            g.AddComponent<Crosshair>();
            return g;
        }
        // The prefab and the world copy share a name. Because a name lookup finds only active
        // objects, "go Flashlight" reaches the world item.
        ray.flashlight = Item("Flashlight", "Flashlight", true);
        ray.hammer = Item("Hammer", "Hammer", true);
        ray.padlock = Item("PadlockKey", "Padlock Key", true);
        ray.rusty = Item("RustyKey", "Rusty Key", true);
        ray.iron = Item("IronKey", "Iron Key", true);
        ray.shotgun = Item("Shotgun", "Shotgun", true);
        ray.woodoo = Item("WooDoo", "WooDoo", true);
        ray.screw = Item("Screwdriver", "Screwdriver", true);
        // Only these four items lie in the world from the start. The rest are made below for the
        // SpawnManager.
        Item("Flashlight", "Flashlight");
        Item("PadlockKey", "Padlock Key");
        Item("IronKey", "Iron Key");
        Item("Screwdriver", "Screwdriver");

        SpawnManager spawns = Make("SpawnManager").AddComponent<SpawnManager>();
        // Each spawn list gets two points, named with 1 and 2, e.g. ShotgunPoint1 and
        // ShotgunPoint2.
        Transform[] Points(string name) => new[] { Point(name + "1"), Point(name + "2") };
        spawns.shotgunSpawnPoint = Points("ShotgunPoint");
        spawns.keySpawnpoint = Points("KeyPoint");
        spawns.hammerSpawnPoint = Points("HammerPoint");
        spawns.shellSpawnPoint = Points("ShellPoint");
        spawns.shellSpawnPoint2 = Points("ShellPointB");
        spawns.wooDooSpawnPoint = Points("WooDooPoint");
        spawns.shotgun = Item("Shotgun", "Shotgun").transform;
        spawns.rustyKey = Item("RustyKey", "Rusty Key").transform;
        spawns.hammer = Item("Hammer", "Hammer").transform;
        // The shells are plain spots tagged ammo, with no Obj or Crosshair component.
        spawns.shell1 = Spot("Shell1", "ammo").transform;
        spawns.shell2 = Spot("Shell2", "ammo").transform;
        spawns.wooDoo = Item("WooDoo", "WooDoo").transform;

        ray.canvas = canvas;
        ray.crosshair = Make("Crosshair", parent: canvas).AddComponent<Image>();
        // Fill sets only the Sprite fields, so the crosshair Image set just above is left as it
        // is.
        Fill(ray, name => new Sprite { name = name });
        ray.takeBTN = Make("TakeButton", parent: canvas);
        ray.dropBTN = Make("DropButton", parent: canvas);
        ray.gasolinaBTN = Make("GasolinaButton", parent: canvas);
        ray.gasolinaIcon = Make("GasolinaIcon", parent: canvas);
        ray.shotgunicon = Make("ShellIcon", parent: canvas);
        ray.ammoIcon = Make("AmmoIcon", parent: canvas);
        ray.gasolinaGauge = Make("FuelGauge", parent: canvas);
        // The pointer is a child of the gauge, so hiding the gauge hides the pointer too.
        ray.fuelPointerAnim = Anim(Make("FuelPointer", parent: ray.gasolinaGauge));
        ray.infoTxt = Label("InfoText", canvas);
        ray.pressText = Label("PressText", canvas);

        // Sequences: the animated views of entering, hiding and screwing, with their events.
        AnimatorController Sequence(string name, bool noFuelPanel = false)
        {
            // Each sequence starts inactive, with hasAWindow false. Window turns it back on for
            // the two window sequences.
            AnimatorController sequence = Make(name, active: false).AddComponent<AnimatorController>();
            sequence.hasAWindow = false;
            // Only the trash and wardrobe sequences pass true here.
            sequence.IamWardrobe = noFuelPanel;
            return sequence;
        }
        GameObject Window(string name, string brokenWindow)
        {
            AnimatorController sequence = Sequence(name);
            sequence.hasAWindow = true;
            // The broken window is a separate inactive object with no spot and no collider.
            sequence.breakableWindow = Make(brokenWindow, active: false);
            sequence.mySource = sequence.gameObject.AddComponent<AudioSource>();
            sequence.myClip = new AudioClip { name = "windowBreak" };
            return sequence.gameObject;
        }
        ray.WindowEnter = Window("WindowEnter", "BrokenWindow");
        ray.WindowExit = Window("WindowExit", "BrokenWindowOut");
        ray.flyDown = Sequence("FlyDown").gameObject;
        ray.carEnter = Sequence("CarEnter").gameObject;
        ray.trashEnter = Sequence("TrashEnter", true).gameObject;
        ray.wardrobeEnter = Sequence("WardrobeEnter", true).gameObject;
        ray.screwRight = Sequence("ScrewRight").gameObject;
        ray.screwLeft = Sequence("ScrewLeft").gameObject;

        // These spots carry nothing but a tag and a collider.
        Spot("Window", "enterHouse");
        Spot("WindowOut", "exitHouse");
        Spot("Rope", "fly");
        Transform Teleport(string name)
        {
            // z = -10 keeps the teleport targets off the row. The 90° yaw turns their forward
            // direction to +x.
            Transform point = Point(name, -10f);
            point.rotation = Quaternion.Euler(0f, 90f, 0f);
            return point;
        }
        ray.enterHouseTeleportPoint = Teleport("HouseInside");
        ray.exitHouseTeleportPoint = Teleport("HouseOutside");
        ray.exitFlyTeleportPoint = Teleport("RopeBottom");

        GameObject carDoor = Spot("CarDoor", "carDoor");
        ray.carDoorAnim = Anim(carDoor);
        Spot("Filler", "pickup");
        Spot("Gasoline", "gasolina");
        // Car and CarRightDoor use Make, not Spot, so they stand at the origin with no collider.
        Make("Car").AddComponent<EllieRightDoor>().rightDoorAnim = Anim(Make("CarRightDoor"));
        ray.hideTrashAnim = Anim(Spot("Trash", "trash"));
        ray.wardrobeAnim = Anim(Spot("Wardrobe", "wardrobe"));

        ScrewManager screws = Make("ScrewManager").AddComponent<ScrewManager>();
        screws.screwedDoor = Spot("ScrewedDoor");
        Animator ScrewAnim(string name, string tag)
        {
            Screw screw = Spot(name, tag).AddComponent<Screw>();
            // Each screw points at its own object. Its Animator starts disabled, and PlayerRay
            // holds that same Animator.
            screw.screw = screw.gameObject;
            screw.animator = Anim(screw.gameObject);
            screw.animator.enabled = false;
            return screw.animator;
        }
        ray.screwRightAnim = ScrewAnim("Screw1", "screw1");
        ray.screwLeftAnim = ScrewAnim("Screw2", "screw2");

        // Two battery pickups, both tagged Batt, with capacities 5 and 25.
        Spot("Battery1", "Batt").AddComponent<BatCapacity>().BattCapacity = 5f;
        Spot("Battery2", "Batt").AddComponent<BatCapacity>().BattCapacity = 25f;
        // The help spot's AudioSource starts disabled.
        Spot("Help", "help").AddComponent<AudioSource>().enabled = false;

        // Every door is a spot with its own Animator. Doors are unlocked unless locked is passed
        // as true.
        Door MakeDoor(string name, bool locked = false)
        {
            Door door = Spot(name).AddComponent<Door>();
            door.anim = Anim(door.gameObject);
            door.locked = locked;
            return door;
        }
        MakeDoor("Door");
        // Each kind flag is set after the door is made, and every door here gets at most one.
        MakeDoor("WardrobeDoor").wardrobe = true;
        MakeDoor("CoffinDoor").coffin = true;
        MakeDoor("FenceDoor").fence = true;
        MakeDoor("MetalDoor").metal = true;
        MakeDoor("LockedDoor", true);
        Spot("Drawer").AddComponent<Drawer>();
        GameObject throwDrawer = Spot("ThrowDrawer", "throwDrawer");
        Anim(throwDrawer);
        throwDrawer.AddComponent<AnimatorCloser>();

        Keypad keypad = Make("Keypad").AddComponent<Keypad>();
        // The keypad's door starts locked.
        keypad.door = MakeDoor("KeypadDoor", true);
        // Makes ten buttons, Key0 to Key9, tagged Interact. Each holds its own digit and the one
        // shared keypad.
        for (int digit = 0; digit < 10; digit++)
        {
            KeypadButton button = Spot("Key" + digit, "Interact").AddComponent<KeypadButton>();
            button.digit = digit;
            button.keypad = keypad;
        }
        KeyNumberGenerator codes = Make("KeyNumberGenerator").AddComponent<KeyNumberGenerator>();
        // Each GameObject field gets an object named Clue plus the part of the field name after
        // its first six characters: number1 gives Clue1. A field name shorter than six characters
        // makes Substring throw.
        Fill(codes, name => Make("Clue" + name.Substring("number".Length)));
        // The keypad is set after Fill, which fills only GameObject fields and so would not
        // overwrite it.
        codes.keypad = keypad;

        UpstairsKeyLock padlock = Spot("Padlock", "key2").AddComponent<UpstairsKeyLock>();
        // Each lock refers to its own object and to its own locked door.
        padlock.lock1Obj = padlock.gameObject;
        padlock.myDoor = MakeDoor("UpstairsDoor", true);
        IronKey ironLock = Spot("IronLock", "key3").AddComponent<IronKey>();
        ironLock.lock1Obj = ironLock.gameObject;
        ironLock.myDoor = MakeDoor("IronDoor", true);

        WooDoor wooDoor = Make("WooDoor").AddComponent<WooDoor>();
        wooDoor.wooDoorAnim = Anim(wooDoor.gameObject);
        wooDoor.hiddenWoodo = Make("HiddenWooDoo", parent: wooDoor.gameObject);
        Spot("WooDooAltar", "interactWooDoo");

        // Ellie waits 15 units behind the car door, out of reach of its seat until she follows.
        Transform ellieSpawn = Make("EllieSpawn", carDoor.transform.position + new Vector3(0f, 0f, 15f)).transform;
        // Ellie starts inactive at her spawn point.
        GameObject ellieObj = Character("Ellie", ellieSpawn.position, false);
        Ellie ellie = ellieObj.AddComponent<Ellie>();
        ellie.ellieSpawnPoint = ellieSpawn;
        ellie.playerPos = player.transform;
        // The seat is 2 units past the car door on z, 13 units short of Ellie's spawn point.
        ellie.carEnterPos = Make("CarSeat", carDoor.transform.position + new Vector3(0f, 0f, 2f)).transform;

        MainCoffin coffin = Make("MainCoffin").AddComponent<MainCoffin>();
        coffin.plank = Spot("Plank", "plank");
        coffin.keylock = Spot("MainLock", "mainlock");
        // The chain is a child of the main lock, so hiding or destroying the lock takes the chain
        // with it.
        coffin.chain = Make("Chain", parent: coffin.keylock);
        coffin.mainDoor = MakeDoor("MainDoor", true);
        coffin.ellie = ellieObj;

        Animator fader = Anim(Make("Fader", parent: canvas));
        // Invoking this event hides the fader object.
        Make("StartFaderClose").AddComponent<StartFaderClose>().myEvent = Event(() => fader.gameObject.SetActive(false));

        IconManager icon = Make("IconManager").AddComponent<IconManager>();
        // The icon manager's Sprite fields get named sprites before its animator, image and label
        // are set.
        Fill(icon, name => new Sprite { name = name });
        GameObject iconObj = Make("Icon", parent: canvas);
        icon.iconAnimator = Anim(iconObj);
        icon.iconImage = iconObj.AddComponent<Image>();
        icon.iconName = Label("IconName", iconObj);

        // Skinny patrols across the way from the row, so that a player walking up to him comes from
        // his side, out of his sight.
        GameObject skinnyObj = Character("Skinny", new Vector3(-300f, 0f, 0f), true, "skinny");
        Skinny skinny = skinnyObj.AddComponent<Skinny>();
        skinny.myBlur = blur;
        // He patrols between z = -15 and z = 15 on his own x, 30 units apart.
        skinny.patrolPositions = new[] { Make("Patrol1", new Vector3(-300f, 0f, -15f)).transform, Make("Patrol2", new Vector3(-300f, 0f, 15f)).transform };
        skinny.playerPosition = player.transform;
        skinny.eyePoint = Make("Eyes", parent: skinnyObj).transform;
        skinny.playerNormalCamera = camera;
        // The see camera and the dead camera are children of the player's camera, so they follow
        // the view. The see camera's Camera starts disabled.
        skinny.seeCamera = Make("SeeCamera", parent: view);
        skinny.seeCamera.AddComponent<Camera>().enabled = false;
        skinny.seeCamera.AddComponent<SeeSkinny>().skinnyPosition = skinnyObj.transform;
        skinny.deadCamera = Make("DeadCamera", parent: view);
        // Kinematic, so physics does not move the dead camera's body.
        skinny.deadCamera.AddComponent<Rigidbody>().isKinematic = true;
        skinny.playerMotor = controller;
        skinny.playerHand = hand;
        skinny.fader = fader;
        skinny.breathSoundSource = skinnyObj.AddComponent<AudioSource>();
        skinny.bloodScreen = Make("BloodScreen", parent: canvas);
        // PlayerRay, Skinny and GameManager all get this same footsteps source.
        skinny.footstepsAudio = footsteps;

        GameObject loading = Make("Loading", parent: canvas);
        GameManager game = Make("GameManager").AddComponent<GameManager>();
        game.gameEndScene = Make("GameOver", parent: canvas);
        game.player = player.transform;
        game.skinny = skinnyObj.transform;
        // The spawn points copy the starting positions at build time: (0, 0, -20) for the player
        // and (-300, 0, 0) for Skinny.
        game.playerSpawnPoint = Make("PlayerSpawn", player.transform.position).transform;
        game.skinnySpawnPoint = Make("SkinnySpawn", skinnyObj.transform.position).transform;
        // myEvent hides the loading panel and myEvent2 shows it.
        game.myEvent = Event(() => loading.SetActive(false));
        game.myEvent2 = Event(() => loading.SetActive(true));
        game.fader = fader;
        game.timerText = Label("Timer", canvas, false);
        game.footstepsAudio = footsteps;
        Make("GameEndManager").AddComponent<GameEndManager>();
    }
}
