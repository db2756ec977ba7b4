/*
 * Opens the Game scene fresh for each test and places the player relative to Skinny's body with
 * Stand, so distances ahead of and behind it decide what Skinny sees. Tests advance time with wait
 * commands and check the chase state, the catch sequence, the five-day game over, patrols and
 * doors, and the shotgun knock-out. Waits add up, so each assertion checks one moment in a timed
 * sequence.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class SkinnyTests : Player
{
    readonly Skinny skinny;
    readonly Transform body;

    public SkinnyTests()
    {
        Open("Game");
        skinny = Find<Skinny>();
        body = skinny.transform;
    }

    /// <summary>
    /// Places the player along Skinny's facing; a negative distance puts the player behind it.
    /// </summary>
    void Stand(float ahead) => Ray.transform.position = body.position + body.forward * ahead;

    [Fact]
    public void CatchDropsTheItemBlursFadesAndRestartsTheDay()
    {
        Take("Hammer");
        Stand(1.5f);
        // Counted from the catch, the checks fall at 0.1 s for the sounds and the frozen
        // controller, 1.1 s for the camera turned to Skinny, 1.9 s for the hit, 2.4 s for the
        // dropped item and the blur, 5.4 s for the fader and 7.4 s for the day-two timer.
        Do("wait 0.1");
        Assert.True(Said("sound: breath") && Said("sound: slenderSpook"));
        Assert.NotNull(Obj("SeeCamera"));
        Assert.False(Ray.myController.enabled);
        Do("wait 1");
        Transform see = Obj("SeeCamera").transform;
        Assert.True(Vector3.Angle(see.forward, body.position - see.position) < 5f);
        Do("wait 0.8");
        Assert.True(Said("sound: hit") && skinny.GetComponent<Animator>().GetBool("hit"));
        Assert.NotNull(Obj("DeadCamera"));
        Assert.NotNull(Obj("BloodScreen"));
        Do("wait 0.5");
        Assert.Null(Ray.myObjName);
        Assert.NotNull(Obj("Hammer(Clone)"));
        Assert.True(Find<Blur>().enabled);
        Do("wait 3");
        Assert.True(Obj("Fader").GetComponent<Animator>().GetBool("open"));
        Do("wait 2");
        Assert.StartsWith("02:", Text("Timer"));
    }

    [Fact]
    public void EachCatchIsANewDayAndTheFifthEndsTheGame()
    {
        // The spawn point is recorded before any day starts, so each restart can be checked to
        // return the player there.
        Vector3 spawn = Ray.transform.position;
        Do("wait 0.1");
        // The loop makes four catches, each moving to the next day, with one interstitial per
        // restart: 1 after day two and 4 after day five. The catch after the loop is the fifth and
        // must show GameOver instead.
        for (int day = 2; day <= 5; day++)
        {
            Stand(1.5f);
            Do("wait 7.5");
            // The timer must read the zero-padded day, a colon and a number from 10 to 59, for
            // example 03:42 on day three.
            Assert.Matches("^0" + day + ":[1-5][0-9]$", Text("Timer"));
            Assert.NotNull(Obj("Loading"));
            Do("wait 4");
            Assert.Equal(spawn, Ray.transform.position);
            Assert.Equal(day - 1, ReklamScript.interstitialsShown);
            // After a restart the per-day overlays are gone, the player can move again and Skinny
            // is idle near its spawn.
            Assert.True(Obj("Loading") == null && Obj("Fader") == null && Obj("Timer") == null && Obj("BloodScreen") == null);
            Assert.True(Ray.myController.enabled && Camera.main != null);
            Assert.Equal(myEnum.IDLE, skinny.skinnyEnum);
            Assert.True(Vector3.Distance(body.position, Obj("SkinnySpawn").transform.position) < 10f);
        }
        Assert.Null(Obj("GameOver"));
        Stand(1.5f);
        Do("wait 7.5");
        Assert.NotNull(Obj("GameOver"));
        Assert.Null(Obj("Timer"));
    }

    [Fact]
    public void TheRestartSpotStartsTheNextDayOnce()
    {
        Vector3 spawn = Ray.transform.position;
        Do("wait 0.1");
        // Standing at this fixed point must start day two within 0.5 seconds and return the player
        // to spawn by 1.5 seconds, without a game over.
        Ray.transform.position = new Vector3(74f, 0f, 102f);
        Do("wait 0.5");
        Assert.StartsWith("02:", Text("Timer"));
        Do("wait 1");
        Assert.Equal(spawn, Ray.transform.position);
        Assert.Null(Obj("GameOver"));
    }

    [Fact]
    public void SkinnyPatrolsWaitsAndOpensDoorsAhead()
    {
        // By 14.3 seconds Skinny must be within 1.1 units of exactly one patrol point, since
        // Single fails on none or several, and it must then stay put for another 6.1 seconds.
        Do("wait 14.3");
        Transform point = skinny.patrolPositions.Single(p => Vector3.Distance(p.position, body.position) < 1.1f);
        Vector3 stop = body.position;
        Do("wait 6.1");
        Assert.Equal(stop, body.position);
        Door door = Obj("Door").GetComponent<Door>();
        // With the door 1.5 units ahead, Skinny must open it within half a second and leave the
        // point, walking or running.
        door.transform.position = body.position + body.forward * 1.5f;
        Do("wait 0.5");
        Assert.True(door.anim.GetBool("open"));
        Assert.True(Vector3.Distance(point.position, body.position) > 1.1f);
        Assert.True(skinny.GetComponent<Animator>().GetBool("walk") || skinny.GetComponent<Animator>().GetBool("run"));
    }

    [Fact]
    public void SkinnyChasesOnlyWhatHeSeesAndGivesUp()
    {
        // Eleven units ahead and five behind both leave Skinny idle, five ahead starts a chase,
        // and fourteen ahead ends it.
        Stand(11f);
        Do("wait 0.1");
        Stand(-5f);
        Do("wait 0.1");
        Assert.Equal(myEnum.IDLE, skinny.skinnyEnum);

        Stand(5f);
        Do("wait 0.1");
        Assert.Equal(myEnum.FOLLOW, skinny.skinnyEnum);
        Stand(14f);
        Do("wait 0.1");
        Assert.Equal(myEnum.IDLE, skinny.skinnyEnum);

        Stand(5f);
        Do("wait 0.1");
        Ray.hide = true;
        Do("wait 0.1");
        Assert.Equal(myEnum.IDLE, skinny.skinnyEnum);
        Ray.hide = false;

        Stand(5f);
        Do("wait 0.1");
        // Keeping the player 8 units ahead every frame, for at most 1000 frames, must make Skinny
        // give up; the loop stops as soon as it does.
        for (int frame = 0; frame < 1000 && skinny.skinnyEnum == myEnum.FOLLOW; frame++)
        {
            Stand(8f);
            Engine.Frame();
        }
        Assert.Equal(myEnum.IDLE, skinny.skinnyEnum);
        // Three chases were started, each at five units, and each must play the breath sound
        // exactly once.
        Assert.Equal(3, Engine.Log.Count(line => line == "sound: breath"));
    }

    [Fact]
    public void ShotgunKnocksSkinnyOutFor40Seconds()
    {
        Take("Shotgun");
        Assert.True(Obj("ShellIcon") != null && Obj("AmmoIcon") != null);
        // Firing leaves Skinny idle for the first 0.1 seconds and puts it in FALL by 0.3.
        Do("go Skinny", "press shotgun", "wait 0.1");
        Assert.True(Said("sound: shotgun") && Ray.handAnim.GetBool("shotgunAttack"));
        Assert.Null(Obj("ShellIcon"));
        Assert.Equal(myEnum.IDLE, skinny.skinnyEnum);
        Do("wait 0.2");
        Assert.Equal(myEnum.FALL, skinny.skinnyEnum);
        Do("wait 2");
        Assert.Equal("He'll be out for 40 seconds.", Text("Message"));
        // Counted from the shot, Skinny is still down at 39.8 seconds and back to IDLE by 40.3,
        // matching the 40 seconds in the message.
        Do("wait 37.5");
        Assert.Equal(myEnum.FALL, skinny.skinnyEnum);
        Do("wait 0.5");
        Assert.Equal(myEnum.IDLE, skinny.skinnyEnum);
    }

    [Fact]
    public void ShotgunNeedsAShellAndALiveSkinny()
    {
        Take("Shotgun");
        // Shell1 must still be there after the first take. After the shot the gun is empty:
        // another press makes no sound and the ammo icon is gone. Taking the shell then removes
        // it, plays the reload sound and shows the shell icon again.
        Do("go Shell1", "press take", "press shotgun", "wait 0.1");
        Assert.NotNull(Obj("Shell1"));
        Engine.Log.Clear();
        Do("press shotgun", "wait 0.1");
        Assert.False(Said("sound: shotgun"));
        Assert.Null(Obj("AmmoIcon"));
        Do("press take", "wait 0.1");
        Assert.Null(Obj("Shell1"));
        Assert.True(Said("sound: shotgunreload"));
        Assert.NotNull(Obj("ShellIcon"));
        // With dead set, firing at Skinny makes no shot and leaves it idle even after half a
        // second.
        skinny.dead = true;
        Do("go Skinny", "press shotgun", "wait 0.5");
        Assert.False(Said("sound: shotgun"));
        Assert.Equal(myEnum.IDLE, skinny.skinnyEnum);
    }
}
