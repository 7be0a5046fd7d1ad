/*
 * Drives the game through the host's text commands and checks substrings of the status lines
 * Program.Run returns. xUnit builds a new instance per test, so the constructor reloads level1
 * into a fresh scene, though Time.time keeps running. Within a test, each command starts from the
 * state the previous ones left.
 */
using UnityEngine;
using Xunit;

// one class: the stand-in's state is static
public class GameTests
{
    public GameTests()
    {
        Program.Start();
    }

    [Fact]
    public void ArrowKeysTurnAndMoveTheHeroThenIdle()
    {
        // Ten frames right leave the hero at x -1.40 facing -90; five left bring him 0.70 back to
        // -0.70, facing 90.
        Assert.Contains("hero (-1.40, 0.00, 0.00) yaw -90 run", Program.Run("right 10"));
        Assert.Contains("hero (-1.40, 0.00, 0.00) yaw -90 idle", Program.Run("wait 1"));
        Assert.Contains("hero (-0.70, 0.00, 0.00) yaw 90 run", Program.Run("left 5"));
    }

    [Fact]
    public void OneFingerOnAPadTurnsAndMovesTheHeroAndOffThePadsDoesNot()
    {
        // 50 50 lies in the first pad, 750 50 in the back pad; 400 400 in neither leaves the hero
        // in place.
        Assert.Contains("hero (0.09, 0.00, 0.00) yaw 90 run", Program.Run("touch 50 50"));
        Assert.Contains("hero (0.09, 0.00, 0.00) yaw 90 run", Program.Run("touch 400 400"));
        Assert.Contains("hero (0.00, 0.00, 0.00) yaw -90 run", Program.Run("touch 750 50"));
    }

    [Fact]
    public void JumpPushesUpAndForwardThenIdlesAndWaitsASecond()
    {
        Assert.Contains("jump force (0.00, 25000.00, 20000.00)", Program.Run("jump"));
        // An immediate second jump adds no force; 50 frames later the next doubles the sum, which
        // Rigidbody never resets.
        Assert.Contains("jump force (0.00, 25000.00, 20000.00)", Program.Run("jump"));
        Assert.Contains(" jump ", Program.Run("wait 30"));
        Assert.Contains(" idle ", Program.Run("wait 10"));
        Program.Run("wait 10");
        Assert.Contains("jump force (0.00, 50000.00, 40000.00)", Program.Run("jump"));
    }

    [Fact]
    public void TwoFingersWithOneOnAPadJump()
    {
        Assert.Contains("jump force (0.00, 25500.00, 40000.00)", Program.Run("touch 750 50 400 400"));
    }

    [Fact]
    public void HudNamesTheLevelAndItsButtonsLoadLevels()
    {
        Program.Run("hit level1Finish");
        Program.Run("right 10");
        string missed = Program.Run("click 500 500");
        Assert.Contains("level2 | hero (-1.40", missed);
        Assert.Contains("gui [S T A R T  O V E R] [R E S E T  L E V E L] level2 |", missed);
        // 250 40 is Reset Level, reloading level2 at the origin; 100 40 is Start Over, back to
        // level1.
        Assert.StartsWith("level2 | hero (0.00", Program.Run("click 250 40"));
        Assert.StartsWith("level1 |", Program.Run("click 100 40"));
    }

    [Fact]
    public void FinishesWalkTheLevelsToTheWinScreenWhichPlaysAgain()
    {
        for (int level = 1; level < 6; level++)
            Assert.StartsWith("level" + (level + 1) + " |", Program.Run("hit level" + level + "Finish"));
        Assert.Equal("win | gui Aww snap. You won! [Play Again!] | played ", Program.Run("hit level6Finish"));
        Assert.StartsWith("level1 |", Program.Run("click 400 80"));
    }

    [Fact]
    public void SkeletonMakesTheHeroDanceAndSkeletonwDie()
    {
        Assert.Contains(" dance force", Program.Run("hit skeleton"));
        Assert.StartsWith("level1 | hero (0.00, 0.00, 0.00) yaw 0 die", Program.Run("hit skeletonw"));
    }

    [Fact]
    public void CameraFollowsTheHeroAndWatchesHimFall()
    {
        Assert.Contains("camera (-1.40, 2.00, -10.00) | skeletons dance attack", Program.Run("right 10"));
        string falling = Program.Run("fall 20");
        Assert.Contains(" jump force", falling);
        // The camera keeps 2 above the hero, -20 + 2 = -18, and die plays once.
        Assert.Contains("camera (-1.40, -18.00, -10.00)", falling);
        Assert.EndsWith("played die", falling);
        Assert.EndsWith("played ", Program.Run("wait 1"));
        // Of two falls of 100, the first sets the die clip and the second loads the dead scene.
        Assert.Contains(" die force", Program.Run("fall 100"));
        Assert.StartsWith("dead |", Program.Run("fall 100"));
    }

    [Fact]
    public void DeathScreenPlaysTheLastLevelAgain()
    {
        Program.Run("hit level1Finish");
        Program.Run("fall 250");
        Assert.Equal("dead | gui Aww snap. You died! [Play Again!] | played ", Program.Run("wait 1"));
        Assert.StartsWith("level2 |", Program.Run("click 400 80"));
    }

    [Fact]
    public void MusicPlaysAtOnceAndEverySecond()
    {
        Assert.EndsWith("played music", Program.Start());
        // 45 frames, 0.9 s, replay nothing; 10 more, 1.1 s in all, replay the music.
        Assert.EndsWith("played ", Program.Run("wait 45"));
        Assert.EndsWith("played music", Program.Run("wait 10"));

        //a clip longer than a second plays again when it ends
        AudioSource.played.Clear();
        // This object is not in the scene, so time and coroutines are driven by hand.
        PlayMusic music = new GameObject("music").AddComponent<PlayMusic>();
        music.MyAudio = new AudioClip { name = "long", length = 2.5F };
        music.StartCoroutine(music.Start());
        Time.time += 2;
        music.ResumeCoroutines();
        // A 2.5 s clip has played once by 2 s and again by 3 s.
        Assert.Equal(new[] { "long" }, AudioSource.played);
        Time.time += 1;
        music.ResumeCoroutines();
        Assert.Equal(new[] { "long", "long" }, AudioSource.played);
    }

    [Fact]
    public void UnknownCommandsAndMissingCollidersRunNoFrame()
    {
        string usage = "commands: wait N, right N, left N, jump, touch X Y [X Y], click X Y, hit NAME, fall DY";
        Assert.Equal(usage, Program.Run("fly 3"));
        Assert.Equal(usage, Program.Run("hit level2Finish"));
        // wait 0 runs no frame but still shows: no clip yet, so two spaces follow the yaw.
        Assert.Contains("yaw 0  force", Program.Run("wait 0"));
    }
}
