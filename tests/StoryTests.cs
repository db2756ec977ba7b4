/*
 * Checks the story scenes: Ellie waking, following the player and boarding the car in Game, the
 * animation-event methods on the window, car and drawer objects, and the FinalScene ending. Each
 * test opens its own scene, moves the player with go commands and drives methods through call
 * commands. It then compares the logged sounds in the exact order they were made.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class StoryTests : Player
{
    [Fact]
    public void EllieWakesFollowsAndGetsIntoTheCar()
    {
        Open("Game");
        // Ellie is activated through MainCoffin's reference before the player walks to her spawn.
        Find<MainCoffin>().ellie.SetActive(true);
        Do("go EllieSpawn", "wait 0.1");
        Ellie ellie = Find<Ellie>();
        Animator anim = ellie.GetComponent<Animator>();
        // Her animator is off at first and on 5 seconds later; Alpha1 and Alpha2 then turn it off
        // and back on.
        Assert.False(anim.enabled);
        Do("wait 5");
        Assert.True(anim.enabled);
        Do("press Alpha1");
        Assert.False(anim.enabled);
        Do("press Alpha2");
        Assert.True(anim.enabled);
        // After 7.5 seconds at the gasoline she has not left her spawn. By 22.5 seconds she has
        // followed and stopped 2.9 to 3 units from the player, no longer walking.
        Do("go Gasoline", "wait 7.5");
        Assert.Equal(Obj("EllieSpawn").transform.position, ellie.transform.position);
        Do("wait 15");
        Assert.InRange(Vector3.Distance(ellie.transform.position, Ray.transform.position), 2.9f, 3f);
        Assert.False(anim.GetBool("walk"));
        Do("go CarDoor", "wait 15");
        Assert.True(Find<GameEndManager>().ellieEnterCar && anim.GetBool("entercar"));
        Assert.Equal(Obj("CarSeat").transform.position, ellie.transform.position);
        Assert.False(ellie.enabled || ellie.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void AnimationEventsPlaySoundsBreakOneWindowAndSwitchAnimators()
    {
        Open("Game");
        Do("wait 0.5", "go Window", "press take");
        Engine.Log.Clear();
        // The two calls log a single break sound, and the broken window appears.
        Do("call WindowEnter BreakWindowSFX", "call WindowEnter BreakWindow");
        Assert.Equal(new[] { "sound: windowBreak" }, Engine.Log);
        Assert.NotNull(Obj("BrokenWindow"));
        // BreakWindow is called again on the exit side, but BrokenWindowOut must stay absent, so
        // only one window breaks.
        Do("call WindowEnter PlayerMotorON", "go WindowOut", "press take", "call WindowExit BreakWindowSFX", "call WindowExit BreakWindow");
        Assert.Null(Obj("BrokenWindowOut"));
        Engine.Log.Clear();
        // Four sounds are logged at once. The wardrobe sound follows within the next 0.1 seconds,
        // then a second wardrobe sound and a fall sound within 1.7 seconds, in that order.
        Do("call WindowExit CarEnterSFX", "call WindowExit CarExitSFX", "call WindowExit ScrewSFX", "call WindowExit WardrobeSlie", "call WindowExit SlideSFX", "wait 0.26");
        Assert.Equal(new[] { "sound: carEnter", "sound: carClose", "sound: screw", "sound: ropeslide" }, Engine.Log);
        Do("wait 0.1");
        Assert.Equal("sound: wardrobeSlide", Engine.Log[4]);
        Do("wait 1.7");
        Assert.Equal(new[] { "sound: wardrobeSlide", "sound: fall" }, Engine.Log.GetRange(5, 2));

        Assert.False(Obj("CarRightDoor").GetComponent<Animator>().enabled);
        // OPENRIGHTDOOR turns the car door's animator on, while CLOSE_ANIMATION leaves
        // ThrowDrawer's animator off.
        Do("call Car OPENRIGHTDOOR", "call ThrowDrawer CLOSE_ANIMATION");
        Assert.True(Obj("CarRightDoor").GetComponent<Animator>().enabled);
        Assert.False(Obj("ThrowDrawer").GetComponent<Animator>().enabled);
    }

    [Fact]
    public void EndingShowsItsCameraPlaysItsSoundsAndGoesBackToMenu()
    {
        Open("FinalScene");
        // The ending opens without the other door and without either background sound.
        Assert.True(Obj("otherDoor") == null && Obj("bgSound1") == null && Obj("bgSound2") == null);
        Do("call GameEndScene OpenCAMERA", "call GameEndScene BreathSong", "call GameEndScene KickSong", "wait 0.1");
        Assert.NotNull(Obj("CameraOpen"));
        Assert.True(Said("sound: breath") && Said("sound: hit"));
        // The ending's LoadScene must leave a SceneLoader in the scene.
        Do("call GameEndScene LoadScene");
        Assert.NotNull(Find<SceneLoader>());
    }
}
