/*
 * Scenario tests for the house: each fact opens the Game scene, drives it with the Player helpers
 * and checks texts, components, animator flags and console lines. Do runs its steps in order: "go"
 * to a named object, "press" a button such as take, drop or gasolina, "wait" some seconds, or
 * "call" a named method on an object. A sound counts as played when the console holds "sound: "
 * and the clip's name, which is the line PlayOneShot prints. Several facts wait briefly before
 * looking for that line.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class HouseTests : Player
{
    /// <summary>
    /// xUnit builds a new instance for each fact, so each one opens the Game scene afresh.
    /// </summary>
    public HouseTests() => Open("Game");

    [Fact]
    public void HammerAndRustyKeyOpenTheMainDoorAndFreeEllie()
    {
        Take("Hammer");
        Do("go Plank");
        Assert.Equal(("Break the wood", "Press E"), (Text("InfoText"), Text("PressText")));
        // The short wait gives the breaking sound time to reach the console; a Rigidbody on the
        // plank shows it was knocked loose.
        Do("press take", "wait 0.1");
        Assert.NotNull(Obj("Plank").GetComponent<Rigidbody>());
        Assert.True(Said("sound: breakwood"));
        Take("RustyKey");
        Do("go MainLock");
        Assert.Equal("Open the lock", Text("InfoText"));
        Do("press take", "wait 0.1");
        Assert.NotNull(Obj("MainLock").GetComponent<Rigidbody>());
        // Unity accepts a non-kinematic Rigidbody with a MeshCollider only when that collider is
        // convex, so the chain is checked for both.
        Assert.True(Obj("Chain").GetComponent<MeshCollider>().convex && Obj("Chain").GetComponent<Rigidbody>() != null);
        Assert.True(Said("sound: keyUnlock") && Said("Main Door Is Opened!"));
        Door door = Obj("MainDoor").GetComponent<Door>();
        Assert.False(door.locked);
        Assert.True(door.anim.GetBool("fastopen"));
        Assert.NotNull(Obj("Ellie"));
    }

    [Fact]
    public void LocksWantTheirOwnItem()
    {
        // With an empty hand the plank still names its action, but PressText stays empty and
        // pressing take leaves it without a Rigidbody.
        Do("go Plank", "press take");
        Assert.Equal(("Break the wood", ""), (Text("InfoText"), Text("PressText")));
        Take("IronKey");
        foreach (string lockName in new[] { "MainLock", "Padlock" })
        {
            Do("go " + lockName, "press take");
            Assert.Equal(("Open the lock", ""), (Text("InfoText"), Text("PressText")));
        }
        Do("go WooDooAltar", "press take");
        Assert.Equal(("Put the WooDoo", ""), (Text("InfoText"), Text("PressText")));
        // Without a screwdriver the Canvas stays up; unscrewing hides it (see
        // BothScrewsOutPushTheScrewedDoorOnce).
        Do("go Screw1", "press take");
        Assert.NotNull(Obj("Canvas"));
        Assert.True(Obj("MainDoor").GetComponent<Door>().locked && Obj("UpstairsDoor").GetComponent<Door>().locked);
        Assert.Null(Obj("Plank").GetComponent<Rigidbody>());
        Assert.Null(Obj("HiddenWooDoo"));
    }

    [Fact]
    public void PadlockAndIronKeysOpenTheirLocksOnce()
    {
        foreach (var (key, lockName, door) in new[] { ("PadlockKey", "Padlock", "UpstairsDoor"), ("IronKey", "IronLock", "IronDoor") })
        {
            // Clearing the log for each pair lets Assert.Single count only this pair's unlock
            // sound.
            Engine.Log.Clear();
            Take(key);
            // The second press comes after the lock is open; Assert.Single with an expected value
            // passes only if exactly one keyUnlock line was printed.
            Do("go " + lockName, "press take", "press take", "wait 0.1");
            Assert.False(Obj(door).GetComponent<Door>().locked);
            Assert.NotNull(Obj(lockName).GetComponent<Rigidbody>());
            Assert.Single(Engine.Log, "sound: keyUnlock");
        }
    }

    [Fact]
    public void WooDooIsUsedUpAndOpensTheWooDoor()
    {
        Take("WooDoo");
        Do("go WooDooAltar");
        Assert.Equal(("Put the WooDoo", "Press E"), (Text("InfoText"), Text("PressText")));
        Do("press take");
        Assert.Null(Ray.myObjName);
        Assert.False(Ray.WooDooHand.activeSelf);
        Assert.NotNull(Obj("HiddenWooDoo"));
        Assert.True(Obj("WooDoor").GetComponent<Animator>().GetBool("open"));
    }

    [Fact]
    public void BatteriesChargeTheFlashlightUpTo50()
    {
        Do("go Battery1");
        Assert.Equal("Take Battery", Text("InfoText"));
        Do("press take", "go Battery2", "press take", "wait 0.1");
        Assert.Equal(50f, Ray.battery.Capacity);
        Assert.Null(Obj("Battery1"));
        Assert.Null(Obj("Battery2"));
    }

    [Fact]
    public void GasolineFillsTheTank()
    {
        Do("go Filler");
        Assert.Null(Obj("GasolinaButton"));
        Do("go Gasoline", "press take");
        Assert.NotNull(Obj("GasolinaIcon"));
        Do("go Filler");
        Assert.Equal("Fill up the tank", Text("InfoText"));
        Assert.NotNull(Obj("GasolinaButton"));
        Do("press gasolina");
        Assert.True(Find<GameEndManager>().gasolinaFuel);
        Assert.Null(Obj("GasolinaIcon"));
        Assert.Null(Obj("GasolinaButton"));
    }

    [Fact]
    public void HidingInTheCarAndComingOut()
    {
        // Fuelling first is what the fuel pointer's fuel flag, checked after YouAreInCar,
        // reflects.
        Do("go Gasoline", "press take", "go Filler", "press gasolina");
        Do("go CarDoor");
        Assert.Equal("Enter Car", Text("InfoText"));
        Do("press take");
        Assert.True(Ray.carDoorAnim.GetBool("open") && Ray.hide);
        Assert.NotNull(Obj("CarEnter"));
        Assert.False(Camera.main != null || Ray.myController.enabled);
        Assert.Null(Obj("Hand"));
        // Only after YouAreInCar runs on CarEnter do the fuel gauge and the Exit Car prompt
        // appear.
        Do("call CarEnter YouAreInCar");
        Assert.NotNull(Obj("FuelGauge"));
        Assert.True(Ray.fuelPointerAnim.GetBool("fuel"));
        Assert.Equal("Exit Car", Text("InfoText"));
        Do("press take");
        Assert.False(Ray.carDoorAnim.GetBool("open"));
        Do("call CarEnter YouAreOutCar");
        Assert.False(Ray.hide || Ray.InCar);
        Assert.True(Camera.main != null && Ray.myController.enabled);
        Assert.Null(Obj("CarEnter"));
        Assert.NotNull(Obj("Hand"));
    }

    [Fact]
    public void TrashAndWardrobeHideWithoutTheFuelGauge()
    {
        // Each tuple holds the hiding place, the object whose YouAreInCar and YouAreOutCar are
        // called, and the animator flag the exit press must clear.
        foreach (var (place, sequence, open) in new[] { ("Trash", "TrashEnter", "hide"), ("Wardrobe", "WardrobeEnter", "open") })
        {
            Do("go " + place);
            Assert.Equal("Enter " + place, Text("InfoText"));
            Do("press take", "call " + sequence + " YouAreInCar");
            Assert.True(Ray.hide);
            Assert.Null(Obj("FuelGauge"));
            Assert.Equal("Exit " + place, Text("InfoText"));
            Do("press take");
            Assert.False(Obj(place).GetComponent<Animator>().GetBool(open));
            Do("call " + sequence + " YouAreOutCar");
            Assert.False(Ray.hide);
        }
    }

    [Fact]
    public void EscapeLoadsTheFinalSceneOnlyWithEllieAndFuel()
    {
        GameEndManager end = Find<GameEndManager>();
        end.gasolinaFuel = true;
        // A full ride without Ellie: four seconds later PlayerRay still exists, so the game has
        // not ended.
        Do("go CarDoor", "press take", "call CarEnter YouAreInCar", "press take", "call CarEnter YouAreOutCar", "wait 4");
        Assert.NotNull(Find<PlayerRay>());
        end.ellieEnterCar = true;
        // With Ellie aboard the scene must change between 2.9 and 3.1 seconds after the press:
        // PlayerRay is still found at 2.9 s, GameEndScene at 3.1 s.
        Do("press take", "wait 2.9");
        Assert.NotNull(Find<PlayerRay>());
        Do("wait 0.2");
        Assert.NotNull(Find<GameEndScene>());
    }

    [Fact]
    public void WindowTeleportsAndControlsWaitForPlayerMotorOn()
    {
        Take("Flashlight");
        Do("go Window");
        Assert.Equal("Enter House", Text("InfoText"));
        Do("press take");
        Transform inside = Obj("HouseInside").transform;
        // Vectors are compared through ToString, which rounds to two decimals, so float noise from
        // the parent and rotation maths cannot fail the check.
        Assert.Equal(inside.position.ToString(), Ray.transform.position.ToString());
        Assert.Equal(inside.forward.ToString(), Ray.handAnim.transform.parent.forward.ToString());
        Assert.NotNull(Obj("WindowEnter"));
        // Clearing the flag here lets the later check prove that PlayerMotorON sets it again.
        Ray.handAnim.SetBool("flashlight", false);
        Do("go Rope");
        // While the controller is off, going to the rope must leave the player at HouseInside.
        Assert.Equal(inside.position.ToString(), Ray.transform.position.ToString());
        Do("call WindowEnter PlayerMotorON");
        Assert.True(Ray.myController.enabled && Ray.flashlightHand.activeInHierarchy && Ray.handAnim.GetBool("flashlight"));
        Assert.Null(Obj("WindowEnter"));
        Do("go Rope");
        Assert.Equal("Fly Down", Text("InfoText"));
    }

    [Fact]
    public void BothScrewsOutPushTheScrewedDoorOnce()
    {
        Take("Screwdriver");
        foreach (var (screw, sequence) in new[] { ("Screw1", "ScrewRight"), ("Screw2", "ScrewLeft") })
        {
            Do("go " + screw);
            Assert.Equal("Screw off", Text("InfoText"));
            Do("press take");
            Assert.Null(Obj("Canvas"));
            Assert.True(Obj(screw).GetComponent<Animator>().enabled);
            Do("call " + sequence + " ScrewSFX", "call " + screw + " AddRigidBody", "call " + screw + " OpenRightScrew", "call " + sequence + " YouAreOutCar");
            Assert.True(Said("sound: screw"));
            Assert.Equal("Finish", Obj(screw).tag);
            Assert.NotNull(Obj(screw).GetComponent<Rigidbody>());
            Assert.NotNull(Obj("Canvas"));
        }
        ScrewManager screws = Find<ScrewManager>();
        Assert.True(screws.RightScrewed && screws.leftScrewed);
        Vector3 push = Obj("ScrewedDoor").GetComponent<Rigidbody>().velocity;
        // An unchanged velocity a tenth of a second later is taken to mean the door was pushed
        // only once.
        Do("wait 0.1");
        Assert.True(push.magnitude > 0f);
        Assert.Equal(push, Obj("ScrewedDoor").GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void HelpCallsOnceAndGoes()
    {
        Do("go Help");
        Assert.True(Obj("Help").GetComponent<AudioSource>().enabled);
        Assert.Equal("I am here!", Text("Message"));
        // At 2.1 s Help still exists; by 2.2 s it has been removed.
        Do("wait 2.1");
        Assert.NotNull(Obj("Help"));
        Do("wait 0.1");
        Assert.Null(Obj("Help"));
    }
}
