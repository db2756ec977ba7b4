/*
 * Scenario tests for items, doors, drawers, the keypad, spawning and the opening sequence, each
 * fact in its own freshly opened Game scene, driven through the Player helpers. Steps such as "go"
 * to an object, "press take" or "wait" seconds run in order; the test then reads the prompt texts,
 * the crosshair sprite, animator flags, positions and the console. Several facts build exact
 * timelines out of waits, so changing a delay in the game moves the times these checks expect.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class ItemTests : Player
{
    public ItemTests() => Open("Game");

    [Fact]
    public void OpeningPlaysAlarmClosesLoadingAndShowsTheTwoLines()
    {
        // Times add up from the start: alarm by 0.5 s, Loading and Fader still present at 3.9 s
        // and gone at 5.1 s, first line gone at 7.6 s, second line shown at 8.2 s and gone at 12.2
        // s.
        Do("wait 0.5");
        Assert.True(Said("sound: alarm"));
        Do("wait 3.4");
        Assert.True(Obj("Loading") != null && Obj("Fader") != null);
        Do("wait 1.2");
        Assert.True(Obj("Loading") == null && Obj("Fader") == null);
        Assert.Equal("I have to find Anna.", Text("Message"));
        Do("wait 2.5");
        Assert.Null(Obj("Message"));
        Do("wait 0.6");
        Assert.Equal("And car is out of gas. I better find the gasoline.", Text("Message"));
        Do("wait 4");
        Assert.Null(Obj("Message"));
    }

    [Fact]
    public void SpawnManagerPutsEachItemOnOneOfItsPoints()
    {
        foreach (string item in new[] { "Shotgun", "Hammer", "Shell1", "Shell2", "WooDoo" })
        {
            SpawnManager spawns = Find<SpawnManager>();
            Transform[] points = item switch
            {
                "Shotgun" => spawns.shotgunSpawnPoint,
                "Hammer" => spawns.hammerSpawnPoint,
                "Shell1" => spawns.shellSpawnPoint,
                "Shell2" => spawns.shellSpawnPoint2,
                _ => spawns.wooDooSpawnPoint,
            };
            // Each item must lie within 0.01 of one of its own spawn points.
            Assert.Contains(points, p => Vector3.Distance(p.position, Obj(item).transform.position) < 0.01f);
        }
        // The rusty key is checked by its parent instead, which must be one of the key spawn
        // points.
        Assert.Contains(Obj("RustyKey").transform.parent, Find<SpawnManager>().keySpawnpoint);
    }

    [Fact]
    public void KeypadShowsOneClueAndTheRightCodeUnlocksItsDoor()
    {
        Keypad keypad = Find<Keypad>();
        string code = keypad.AccessCode.ToString();
        // FindObjectsOfType counts only active objects, so exactly one active clue, named Clue
        // followed by the code, may exist.
        Assert.Equal(new[] { "Clue" + code }, Object.FindObjectsOfType<Transform>().Select(t => t.gameObject.name).Where(n => n.StartsWith("Clue")));
        Do("go Key" + code[0]);
        Assert.Equal(("Press The Button", "Press E"), (Text("InfoText"), Text("PressText")));
        foreach (char digit in code)
        {
            Do("go Key" + digit, "press take");
        }
        Assert.False(keypad.door.locked);
        Do("wait 0.1");
        Assert.True(Said("sound: keyUnlock"));
    }

    [Fact]
    public void WrongCodeStartsTheEntryOver()
    {
        Keypad keypad = Find<Keypad>();
        string code = keypad.AccessCode.ToString();
        // Four presses on Key0 form a wrong entry: doorLocked plays and the door stays shut; the
        // right code still working afterwards shows the wrong digits were cleared.
        Do("go Key0", "press take", "press take", "press take", "press take", "wait 0.1");
        Assert.True(Said("sound: doorLocked"));
        Assert.True(keypad.door.locked);
        foreach (char digit in code)
        {
            Do("go Key" + digit, "press take");
        }
        Assert.False(keypad.door.locked);
    }

    [Fact]
    public void LookingAtAnItemShowsItAndTakeHoldsIt()
    {
        Do("go Flashlight");
        Assert.Equal(("Flashlight", "Press E"), (Text("InfoText"), Text("PressText")));
        // The crosshair becomes crossBig while an item is in sight and returns to crossNormal when
        // nothing is.
        Assert.Equal("crossBig", Ray.crosshair.sprite.name);
        Assert.NotNull(Obj("TakeButton"));
        Do("press take", "wait 0.1");
        Assert.True(Ray.flashlightHand.activeSelf && Ray.handAnim.GetBool("flashlight"));
        Assert.True(Said("sound: takeItem"));
        Assert.Null(Obj("Flashlight"));
        Assert.Equal("Flashlight", Text("IconName"));
        Assert.Equal("flashlight", Find<IconManager>().iconImage.sprite.name);
        Assert.True(Find<IconManager>().iconAnimator.GetBool("open"));
        Do("go PlayerSpawn");
        Assert.Equal(("", "", "crossNormal"), (Text("InfoText"), Text("PressText"), Ray.crosshair.sprite.name));
        Assert.Null(Obj("TakeButton"));
    }

    [Fact]
    public void TakingWhileHoldingSwapsAndWaitsHalfASecond()
    {
        Take("Flashlight");
        Do("go Hammer", "press take");
        Assert.Equal("Hammer", Ray.myObjName);
        Assert.True(Ray.HammerHand.activeSelf);
        Assert.False(Ray.flashlightHand.activeSelf);
        // Taking while holding drops the old item as a clone at the old hand's position.
        Assert.Equal(Ray.flashlightHand.transform.position.ToString(), Obj("Flashlight(Clone)").transform.position.ToString());
        Do("go PadlockKey", "press take");
        // A take straight after a swap is ignored; after half a second it goes through.
        Assert.Equal("Hammer", Ray.myObjName);
        Do("wait 0.5", "press take");
        // myObjName holds the item's display name, with its space, rather than the object's name.
        Assert.Equal("Padlock Key", Ray.myObjName);
    }

    [Fact]
    public void DropLeavesTheItemAndEmptiesTheHand()
    {
        Take("Hammer");
        Assert.NotNull(Obj("DropButton"));
        Do("press drop");
        Assert.Null(Ray.myObjName);
        Assert.False(Ray.HammerHand.activeSelf);
        Assert.Null(Obj("DropButton"));
        Assert.Equal(Ray.HammerHand.transform.position.ToString(), Obj("Hammer(Clone)").transform.position.ToString());
        Assert.False(Find<IconManager>().iconAnimator.GetBool("open"));
        Do("go Hammer(Clone)", "press take");
        Assert.Equal("Hammer", Ray.myObjName);
    }

    [Fact]
    public void DoorOpensAndClosesWithItsSound()
    {
        Do("go Door");
        Assert.Equal("Open", Text("InfoText"));
        Do("press take", "wait 0.1");
        Assert.True(Obj("Door").GetComponent<Door>().anim.GetBool("open"));
        Assert.True(Said("sound: openDoor") || Said("sound: openDoor2"));
        Assert.Equal("Close", Text("InfoText"));
        Do("press take", "wait 0.1");
        Assert.False(Obj("Door").GetComponent<Door>().anim.GetBool("open"));
        Assert.True(Said("sound: closeDoor"));
    }

    [Fact]
    public void EachKindOfDoorHasItsSoundAndALockedDoorStaysShut()
    {
        // The half-second wait lets the opening alarm play before the log is cleared, since the
        // log is compared exactly below.
        Do("wait 0.5");
        // Each tuple holds a door and its opening and closing clips; FenceDoor plays the same clip
        // both ways.
        foreach (var (door, open, close) in new[] { ("WardrobeDoor", "wardrobeOpen", "wardrobeClose"), ("CoffinDoor", "coffinOpen", "closeDoor"), ("FenceDoor", "fenceopenclose", "fenceopenclose"), ("MetalDoor", "metalDoorOpen", "metalDoorClose") })
        {
            Engine.Log.Clear();
            Do("go " + door, "press take", "wait 0.1");
            Assert.Equal(new[] { "sound: " + open }, Engine.Log);
            Do("press take", "wait 1.8");
            Assert.Equal(new[] { "sound: " + open, "sound: " + close }, Engine.Log);
        }
        Do("go LockedDoor", "press take", "wait 0.1");
        Assert.True(Said("sound: doorLocked"));
        Assert.False(Obj("LockedDoor").GetComponent<Door>().anim.GetBool("open"));
    }

    [Fact]
    public void DrawerSlidesAndThrowDrawerFallsOnce()
    {
        Transform drawer = Obj("Drawer").transform;
        float y = drawer.localPosition.y;
        Do("go Drawer", "press take", "wait 1");
        Assert.Equal("Close", Text("InfoText"));
        // One second in, the drawer is 0.1 lower to two decimals; by 7 s it is 0.6 lower, not the
        // 0.7 that pace would give, so the slide stops there.
        Assert.Equal(y - 0.1f, drawer.localPosition.y, 2);
        Do("wait 6");
        Assert.Equal(y - 0.6f, drawer.localPosition.y, 3);
        Do("go Drawer", "press take", "wait 7");
        Assert.Equal(y, drawer.localPosition.y, 3);

        Do("go ThrowDrawer");
        Assert.Equal("Distribute", Text("InfoText"));
        Do("press take", "wait 0.1");
        Assert.True(Said("sound: hitDrawer") && Obj("ThrowDrawer").GetComponent<Animator>().GetBool("hit"));
        // After the hit ThrowDrawer loses its tag, and a second press shows no info text, so the
        // hit happens only once.
        Assert.Equal("Untagged", Obj("ThrowDrawer").tag);
        Do("press take");
        Assert.Equal("", Text("InfoText"));
    }
}
