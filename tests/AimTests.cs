/*
 * Drives the game through Host.Run text commands, such as tapping a named object, turning one by
 * degrees, moving a slider or waiting some seconds. It then checks which objects exist, the
 * laser's rotation, its LineRenderer points and the engine log. Play raises GameData.MaxLevel to
 * the level before tapping through the menus. Beam copies a line's points, one per segment end,
 * into an array.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The tutorial, and aiming: the handle, turning, flip lasers and the beam.
public class AimTests : HostTest
{
    // Opens the level from the level list; even levels first close the rate popup.
    private static void Play(int level)
    {
        GameData.MaxLevel = level;
        Run("tap Play", "tap World 1", "tap Level " + level);
        if (level % 2 == 0)
        {
            Run("tap Close", "wait 0.5");
        }
    }

    private static Vector3[] Beam(string name)
    {
        var line = Find(name).GetComponent<LineRenderer>();
        return Enumerable.Range(0, line.positionCount).Select(line.GetPosition).ToArray();
    }

    private static float LaserAngle() => Find("Laser(Clone)").transform.eulerAngles.z;

    [Fact]
    public void Level1TutorialStepsOnWithTheLaserAndItsHandleTheFirstTimeOnly()
    {
        Play(1);
        Assert.True(Find("Step 1") != null && Find("TutorialBg") != null && Find("HandTouch") != null);
        Run("tap Laser");
        Assert.True(Find("HandTouch") == null && Find("HandRotate") != null);
        Run("turn Laser 10");
        Assert.True(Find("HandRotate") == null && Find("TutorialBg") == null);
        // Replaying makes a new laser but no Tutorial object, so the steps show only on the first
        // play.
        Run("tap Pause", "tap Replay");
        Assert.NotNull(Find("Laser(Clone)"));
        Assert.Null(Find("Tutorial"));
    }

    [Fact]
    public void Levels2And3ShowTheirOwnStepUntilTheLaserOrMagnetIsTapped()
    {
        Play(2);
        Assert.True(Find("Step 2") != null && Find("Step 1") == null);
        Run("tap Laser");
        Assert.True(Find("TutorialBg") == null && Find("Step 2") == null);
        GameData.MaxLevel = 3;
        Run("tap Pause", "tap Menu", "tap Level 3");
        Assert.True(Find("Step 3") != null && Find("TutorialBg") != null);
        Run("tap Magnet");
        Assert.Null(Find("TutorialBg"));
    }

    [Fact]
    public void TappedLaserShowsItsHandleWhichTurnsItUntilTheBackgroundIsTapped()
    {
        Play(1);
        Run("tap Laser");
        Assert.NotNull(Find("Handle"));
        Run("turn Laser 30");
        Assert.Equal(30, LaserAngle(), 1);
        var beam = Beam("Laser(Clone)");
        // At 30 degrees the beam points along (-sin 30°, cos 30°), so dx/dy is -tan 30°, about
        // -0.577.
        Assert.Equal(-MathF.Tan(MathF.PI / 6), (beam[1].x - beam[0].x) / (beam[1].y - beam[0].y), 3);
        // The light effect ends where the beam's first segment does.
        Assert.Equal(beam[1], Beam("LaserLightEffect(Clone)")[1]);
        Run("tap Background");
        Assert.Null(Find("Handle"));
        Assert.Equal(30, LaserAngle(), 1);
    }

    [Fact]
    public void HandleHidesOnASecondTapOrFourSecondsAfterTheLastTouch()
    {
        Play(1);
        Run("tap Laser", "tap Laser");
        Assert.Null(Find("Handle"));
        // The four seconds count from the turn: the handle is still shown at 3.9 s and gone by 4.1
        // s.
        Run("tap Laser", "turn Laser 10", "wait 3.9");
        Assert.NotNull(Find("Handle"));
        Run("wait 0.2");
        Assert.Null(Find("Handle"));
    }

    [Fact]
    public void SpeedBoundsTheTurnPerFrame()
    {
        Run("tap Settings", "slide Speed 2", "tap Close", "wait 0.5");
        Play(1);
        Run("tap Laser", "turn Laser 45");
        // The hand moves 1.5 degrees a frame for 30 frames; speed 2 allows 1.
        Assert.Equal(30, LaserAngle(), 1);
    }

    [Fact]
    public void BeamReflectsOffAMirrorOntoTheTargetWhichWinsTheLevel()
    {
        Play(2);
        Run("tap Laser", "turn Laser -30");
        var beam = Beam("Laser(Clone)");
        // The three points are the start, the mirror hit and the target, so the beam reflects
        // once.
        Assert.Equal(3, beam.Length);
        Assert.Equal(-3, beam[1].x, 2);
        Assert.Equal(2.6, beam[2].x, 2);
        // Equal y on both ends makes the reflected segment horizontal.
        Assert.Equal(beam[1].y, beam[2].y, 3);
        Run("wait 2.5");
        Assert.True(Logged("play EXPLODE"));
        Assert.NotNull(Find("PopupWin"));
        Assert.Equal(3, GameData.MaxLevel);
    }

    [Fact]
    public void BeamStopsAtTheMirrorPastItsMaximumReflections()
    {
        Play(6);
        Run("tap FlipLaser");
        // Up: three mirrors, then the bomb.
        Assert.Equal(5, Beam("FlipLaser(Clone)").Length);
        var laser = Find("FlipLaser(Clone)").GetComponent<LaserFlip>();
        // The private _maxIterations is looked up on Laser and set on the LaserFlip, which must
        // therefore derive from Laser; the short wait lets the beam be rebuilt with the new limit.
        typeof(Laser).GetField("_maxIterations", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(laser, 2);
        Run("wait 0.02");
        var beam = Beam("FlipLaser(Clone)");
        // Two reflections leave four points, the last where the beam stops at the third mirror.
        Assert.Equal(4, beam.Length);
        Assert.InRange(beam[3].x, 3, 3.5f);
        Assert.InRange(beam[3].y, -0.5f, 0);
    }

    [Fact]
    public void TappingAFlipLaserTurnsItToTheNextOfFourDirections()
    {
        Play(6);
        var arrow = Find("Arrow").transform;
        // Left, up, right, down and back to left: four taps bring the laser round to where it
        // began.
        foreach (var (x, y) in new[] { (-1, 0), (0, 1), (1, 0), (0, -1), (-1, 0) })
        {
            var beam = Beam("FlipLaser(Clone)");
            Assert.True(((Vector2)(beam[1] - beam[0])).normalized == new Vector2(x, y));
            // Atan2 in degrees, wrapped into 0..360: (0,1) gives 90 and (0,-1) gives -90 + 360 =
            // 270.
            Assert.Equal((MathF.Atan2(y, x) * 180 / MathF.PI + 360) % 360, arrow.localEulerAngles.z, 1);
            Run("tap FlipLaser");
        }
    }
}
