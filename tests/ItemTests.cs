/*
 * Plays the host's levels through the same Run commands a player gives (tap, turn, wait) and
 * checks item state, sprites, positions and the sound log. Each test first loads a level with
 * Play, which writes the saved level fields before loading the scene, so later Find calls reach
 * that level's instantiated "(Clone)" objects. Helpers also send collision messages straight to an
 * object, count exact log lines and sample a value frame by frame. Engine.Logs keeps growing
 * across level loads within a test, so a sound count made after a second Play includes the sounds
 * of earlier levels.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// What the beam sets off, switches and what they drive, the cosmic door, the
// magnet and the collision reactions, played in the host's levels (README: levels and solutions).
public class ItemTests : HostTest
{
    // Starts a level as its level-list button does, with the rate popup already answered.
    private static void Play(int level)
    {
        GameData.IsCloseRatePopup = true;
        // MaxLevel is set to the level itself rather than raised, so it can also move the unlocked
        // range down.
        GameData.MaxLevel = level;
        GameData.CurrentLevel = level;
        Run("load GamePlay");
    }

    private static T Item<T>(string name) where T : Component
    {
        // Instantiated copies carry Unity's "(Clone)" suffix, so only objects built from level
        // data are found. GetComponent is called directly on the result, so a missing object ends
        // the test with an exception rather than returning null.
        return Find(name + "(Clone)").GetComponent<T>();
    }

    // A collision whose contacts carry these impulses, sent as the physics engine would.
    private static void Hit(GameObject target, params float[] impulses)
    {
        // Each impulse becomes one contact with only normalImpulse set. No impulses gives a
        // collision with an empty contact array, which the glass test relies on.
        var contacts = impulses.Select(i => new ContactPoint2D { normalImpulse = i }).ToArray();
        // SendMessage calls OnCollisionEnter2D on every component of the target that has it,
        // without the physics engine, so the object's position and velocity play no part.
        target.SendMessage("OnCollisionEnter2D", new Collision2D { contacts = contacts });
    }

    private static int Count(string line)
    {
        // Only whole-line matches count, so "play BURN" is not matched by a longer line that
        // starts with it.
        return Engine.Logs.Count(l => l == line);
    }

    // Runs frames for that long and gives the value of f farthest from 0 meanwhile.
    private static float Farthest(float seconds, Func<float> f)
    {
        float far = 0;
        // The frame count is seconds × 60: 2 seconds gives 120 frames.
        for (var i = 0; i < seconds * 60; i++)
        {
            Engine.Frame();
            // Keeps the signed value with the largest magnitude, and an earlier value wins a tie.
            // Samples 0, -59.8, -60, -30 leave -60. f is read a second time to take the new value,
            // so it must give the same result twice within one frame.
            far = Math.Abs(f()) > Math.Abs(far) ? f() : far;
        }
        return far;
    }

    // A marker as another level's data places it, at x, y of this level.
    private static void Marker(int level, string name, float x, float y)
    {
        // First throws InvalidOperationException when the other level has no object with that
        // prefab name.
        var data = Resources.Load<AssetLevelData>("LevelData/Level" + level).GetAllObjects().First(o => o.prefab.name == name);
        // Only the prefab and scale come from the other level. The position is replaced by x, y
        // with z at 0, and CreateInstance adds the object to the level that is currently loaded.
        new LevelObject { prefab = data.prefab, position = new Vector3(x, y, 0), scale = data.scale }.CreateInstance();
    }

    [Fact]
    public void TheBeamCountsDownAnItemsFireTimeThenSetsItOff()
    {
        Play(5);
        var fire = Item<TimeFireManager>("WoodFire");
        Run("tap Laser", "turn Laser -45", "wait 0.5");
        // After 0.5 s under the beam, about half of the full fire time of 1 is left, hence the
        // range 0.2 to 0.6.
        Assert.InRange(fire.timeRemain, 0.2f, 0.6f);
        Assert.False(Logged("play BURN"));
        Run("wait 0.5");
        // Half a second later the countdown has reached zero: the item is set off and the burn
        // sound has played.
        Assert.True(fire.isAction && Logged("play BURN"));
        Run("wait 2");
        // Two seconds after that, the burnt item has been deactivated.
        Assert.False(fire.gameObject.activeSelf);
    }

    [Fact]
    public void FireTimeRefillsOnlyWhileTheBeamIsOff()
    {
        Play(5);
        var fire = Item<TimeFireManager>("WoodFire");
        Run("tap Laser", "turn Laser -45");
        var hit = fire.timeRemain;
        Run("wait 0.5");
        // While the beam is on the item, the time drops one-for-one with game time: 0.5 s takes
        // off 0.5, within 0.03.
        Assert.Equal(hit - 0.5f, fire.timeRemain, 0.03f);
        Run("turn Laser 45");
        var left = fire.timeRemain;
        Run("wait 1");
        Assert.False(fire.isRayhitting);
        // Once the beam has left, the time refills at 0.2 per second: 1 s adds 0.2.
        Assert.Equal(left + 0.2f, fire.timeRemain, 0.01f);
        Run("wait 3");
        // Three more seconds would add 0.6, but the refill stops at about the full time of 1.
        Assert.InRange(fire.timeRemain, 1f, 1.01f);
    }

    [Fact]
    public void EachItemDoesItsOwnAction()
    {
        Play(4);
        var coin = Find("Coin(Clone)");
        var undos = Common.SizeUndo;
        Run("tap Laser", "turn Laser 45", "wait 1.5");
        Assert.False(coin.activeSelf);
        // The coin gives one star, records one undo step and leaves an explosion effect.
        Assert.Equal(1, GamePlayManagers.Instance.CurrentStar);
        Assert.Equal(undos + 1, Common.SizeUndo);
        Assert.NotNull(Find("ExplosionEffect(Clone)"));
        var ice = Find("IceCoin(Clone)");
        Run("turn Laser -18.43", "wait 2");
        // The ice coin first stays active with a smoke effect under it, then goes and leaves a
        // plain Coin at (-2, 1, 0), which the beam then collects for the second star.
        Assert.True(ice.activeSelf && ice.GetComponentInChildren<IceSmokeEffect>());
        Run("wait 1.5");
        Assert.False(ice.activeSelf);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<Coin>(), c => c.transform.position == new Vector3(-2, 1, 0));
        Run("wait 1.5");
        Assert.Equal(2, GamePlayManagers.Instance.CurrentStar);

        Play(5);
        var box = Find("BoxWood(Clone)");
        // After this run the fire and the wooden ball are both burnt; turning back to 45 then
        // reaches the box.
        Run("tap Laser", "turn Laser -45", "wait 3.5", "turn Laser -90", "wait 1.5");
        Assert.Null(Find("WoodFire(Clone)"));
        Assert.Null(Find("BallWood(Clone)"));
        Run("turn Laser 45", "wait 1.5");
        Assert.NotNull(box.GetComponentInChildren<WoodFireEffect>());
        Run("wait 2");
        Assert.False(box.activeSelf);
        Run("wait 3.5");
        Assert.Null(Find("Ice(Clone)"));
        // Both counts cover the whole test so far.
        Assert.Equal(2, Count("play STEAM"));
        Assert.Equal(2, Count("play BURN"));
        Run("wait 2.5");
        Assert.True(Find("PopupWin") && Logged("play EXPLODE"));

        // Next loads the following level, which has the FlipLaser and a bomb.
        Run("tap Next");
        var bomb = Find("Bomb(Clone)");
        Run("tap FlipLaser", "wait 2.5");
        Assert.True(bomb.activeSelf && Logged("play BURN"));
        Run("wait 1");
        Assert.False(bomb.activeSelf);
        // The explosion effect is placed where the bomb was.
        Assert.Equal(new Vector3(1, -0.5f, 0), Find("ExplosionEffect(Clone)").transform.position);
    }

    [Fact]
    public void ASwitchDrivesTheDoorAndResetsWithoutTheBeam()
    {
        Play(7);
        var sw = Item<ButtonActiveItem>("Switch");
        var door = Item<DoorBlock>("Door").LstDoor;
        Run("tap Laser", "turn Laser -33.69", "wait 2.5");
        Assert.Equal("SwitchOn", sw.spr.sprite.name);
        // The two door halves are read as local x rounded to 3 places: ±0.48 while the switch is
        // on.
        Assert.Equal(new[] { -0.48, 0.48 }, door.Select(d => Math.Round(d.localPosition.x, 3)));
        Run("turn Laser -112.62", "wait 1.5");
        Assert.True(Item<Fan>("Fan").Wind.gameObject.activeSelf);
        Assert.Equal("SwitchOff", sw.spr.sprite.name);
        // Once the beam leaves it, the switch shows off and its countdown is back at the full 1.
        Assert.Equal(1f, sw.GetComponent<TimeFireManager>().timeRemain);
        Run("turn Laser 112.62", "wait 2.5");
        // After the beam turns away the door closes back to ±0.16.
        Assert.Equal(new[] { -0.16, 0.16 }, door.Select(d => Math.Round(d.localPosition.x, 3)));
        // One door sound when it opens and one when it closes.
        Assert.Equal(2, Count("play DOOR"));
    }

    [Fact]
    public void TheFanRampsItsWindUpAndDown()
    {
        Play(7);
        var wind = Item<Fan>("Fan").Wind;
        Run("tap Laser", "turn Laser -146.31", "wait 1.5");
        // After 1.5 s the wind is still ramping up, somewhere between 1 and 9.
        Assert.InRange(wind.forceMagnitude, 1f, 9f);
        Run("wait 2");
        // The ramp ends at a force of 10 with a variation of 5.
        Assert.Equal(10f, wind.forceMagnitude);
        Assert.Equal(5f, wind.forceVariation);
        // Turning the beam away for 2.5 s and back starts a new ramp up from below full force.
        Run("turn Laser 30", "wait 2.5", "turn Laser -30", "wait 1.5");
        Assert.InRange(wind.forceMagnitude, 1f, 9f);
        Run("wait 2");
        Assert.False(wind.gameObject.activeSelf);
        // With the beam off again, the wind ramps down to 0 and its object is deactivated.
        Assert.Equal(0f, wind.forceMagnitude);
    }

    [Fact]
    public void LiftsStopOnlyAtTheirOwnKindOfMarker()
    {
        Play(8);
        // Markers of the other level's kind are added, so the check is whether a lift stops at a
        // marker of a kind other than its own.
        Marker(9, "SpecialPoint", -1, 1);
        Marker(9, "SpecialPoint", 2, 2.4f);
        Run("tap Laser", "turn Laser -33.69", "wait 1.5", "turn Laser -112.62", "wait 7");
        var mirrorLift = Find("MirrorLift(Clone)").transform;
        var gateLift = Find("GateLift(Clone)").transform;
        Assert.Equal(0.02f, mirrorLift.position.x, 0.02f);
        Assert.Equal(2.55f, gateLift.position.y, 0.02f);
        // A localScale of -1.3 shows that each lift has turned round.
        Assert.Equal(new Vector2(-1.3f, -1.3f), new Vector2(mirrorLift.localScale.x, gateLift.localScale.y));
        // Four stop sounds from the two lifts together.
        Assert.Equal(4, Count("play DING"));

        Play(9);
        Marker(8, "BlockPoint", -3.9f, 1);
        Run("tap Laser", "turn Laser -33.69", "wait 6");
        // In level 9 the door lift's stop at -0.77 is checked with a level-8 BlockPoint added at
        // (-3.9, 1).
        Assert.Equal(-0.77f, Find("DoorLift(Clone)").transform.position.y, 0.02f);
    }

    [Fact]
    public void ThePusherAndThePoppedUpArmMoveAndReturn()
    {
        Play(9);
        var pop = Find("PoppedUp(Clone)").transform;
        var arm = Find("Arm").transform;
        Run("tap Laser", "turn Laser -116.57");
        // DeltaAngle maps the stored z angle of 0 to 360 into -180 to 180, so a stored 300 reads
        // as -60.
        Assert.Equal(-60f, Farthest(2, () => Mathf.DeltaAngle(0, pop.eulerAngles.z)), 0.5f);
        Run("turn Laser -29.74");
        // The arm reaches 3.6 on x from its rest position of 3.
        Assert.Equal(3.6f, Farthest(2, () => arm.position.x), 0.01f);
        Run("wait 4");
        Assert.Equal(0f, Mathf.DeltaAngle(0, pop.eulerAngles.z), 0.5f);
        // Four seconds later both pieces are back at rest.
        Assert.Equal(3f, arm.position.x, 0.01f);
        // One swing sound each for the popped-up piece and the arm.
        Assert.Equal(2, Count("play SWORD"));
    }

    [Fact]
    public void ABeamIntoTheCosmicDoorGoesOnOutOfTheExit()
    {
        Play(10);
        Run("tap Laser", "turn Laser 45", "wait 0.2");
        var beam = Find("CosmicExit(Clone)").GetComponentInChildren<LineRenderer>();
        // The beam from the exit starts at the exit's own position.
        Assert.Equal(new Vector3(2, -1, 0), beam.GetPosition(0));
        Assert.Equal(-0.1f, beam.GetPosition(1).x, 0.05f);
        Run("wait 2.5");
        Assert.True(Find("PopupWin") && Logged("play EXPLODE"));
    }

    [Fact]
    public void ABeamLeavingTheDoorTakesTheExitsBeamAway()
    {
        Play(10);
        Run("tap Laser", "turn Laser 45");
        var exit = Find("CosmicExit(Clone)");
        var beam = exit.GetComponentInChildren<LaserPool>();
        var light = exit.GetComponentInChildren<LaserLightEffect>();
        Run("turn Laser -20");
        // Turning the laser off the door hides both the exit's beam and its light.
        Assert.False(beam.gameObject.activeSelf || light.gameObject.activeSelf);
        Run("turn Laser 20");
        // Turning back shows the same pooled beam object again, not a new one.
        Assert.Same(beam, exit.GetComponentInChildren<LaserPool>());
    }

    [Fact]
    public void AnItemEnteringTheCosmicDoorComesOutAtTheExit()
    {
        Play(9);
        var crate = Find("Crate(Clone)").transform;
        Run("tap Laser", "turn Laser -33.69", "wait 4.5");
        // The crate ends exactly at the exit's position.
        Assert.Equal(new Vector3(2.5f, 2.5f, 0), crate.position);
    }

    [Fact]
    public void TappingTheMagnetTogglesItsSuction()
    {
        Play(3);
        var magnet = Item<SpriteRenderer>("Magnet");
        Run("tap Magnet");
        Assert.Equal("MagnetOn", magnet.sprite.name);
        // The suction appears at the magnet's own position in level 3.
        Assert.Equal(new Vector3(-2.5f, -2.5f, 0), Find("Suction(Clone)").transform.position);
        Run("tap Magnet");
        Assert.Equal("MagnetOff", magnet.sprite.name);
        // The second tap removes the suction object.
        Assert.Null(Find("Suction(Clone)"));
        Assert.Equal(2, Count("play MAGNET"));
    }

    [Fact]
    public void AHardHitBreaksGlassIntoShardsThatFade()
    {
        Play(10);
        var glass = Find("GlassMirror(Clone)");
        var undos = Common.SizeUndo;
        // An impulse of 2.5 is enough to break the glass.
        Hit(glass, 2.5f);
        Assert.False(glass.activeSelf);
        Assert.True(Logged("play SHATTER"));
        // Breaking the glass records one undo step.
        Assert.Equal(undos + 1, Common.SizeUndo);
        var shard = Find("Shard").GetComponent<SpriteRenderer>();
        Run("wait 1.2");
        // At 1.2 s the shards are partly faded.
        Assert.InRange(shard.color.a, 0.2f, 0.99f);
        Run("wait 1");
        // By 2.2 s the shards have removed themselves.
        Assert.Null(Find("Shard"));
    }

    [Fact]
    public void ThudsAndBreaksNeedTheirImpulse()
    {
        Play(10);
        foreach (var name in new[] { "BallMetal(Clone)", "BoxMetal(Clone)" })
        {
            Hit(Find(name), 0.5f, 0.5f);
            // Each body gets a weaker pair and a stronger pair of contacts.
            Hit(Find(name), 0.6f, 0.5f);
        }
        // Of these four hits, only two make the steel thud sound.
        Assert.Equal(2, Count("play THUD-STEEL"));
        var glass = Find("GlassMirror(Clone)");
        // A stay message alone must not break the glass.
        glass.SendMessage("OnCollisionStay2D", new Collision2D());
        Hit(glass, 1, 1);
        Assert.True(glass.activeSelf);
        // Two contacts of 1 leave the glass whole, while a collision with no contacts breaks it.
        Hit(glass);
        Assert.False(glass.activeSelf);

        Play(4);
        Hit(Find("Coin(Clone)"), 1);
        Hit(Find("Coin(Clone)"), 0.6f, 0.5f);
        // Of the two hits on the coin, only one makes the coin thud sound.
        Assert.Equal(1, Count("play THUD-COIN"));

        Play(6);
        Hit(Find("FlipLaser(Clone)"), 1);
        Hit(Find("FlipLaser(Clone)"), 0.6f, 0.5f);
        // The count includes the two steel thuds from level 10, since the log is kept across
        // loads, so the FlipLaser added one.
        Assert.Equal(3, Count("play THUD-STEEL"));
    }
}
