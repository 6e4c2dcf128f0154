/*
 * Drives a running game through GameRun to check a round: how it starts, scoring with each gun,
 * the background strips, the end of the round on the score list, and the mute and Escape keys.
 * Test code reads private scene members by name with GameRun.Get and reads or changes game state
 * inside run.On, which the helper Aim describes as running on the game thread. Each game test is
 * wrapped in OwnProcess.Run, and every round is reached from the title through StartRound. The
 * last test needs no game, only the degree helper from WolfpackLibrary.
 */
using System;
using System.Linq;
using Gum.Forms.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Peldalor.GameObjects;
using Peldalor.Scenes;
using WolfpackLibrary;
using WolfpackLibrary.Graphics;
using Xunit;
using Figure = Peldalor.GameObjects.Peldalor;

namespace Peldalor.Tests;

public class RoundTests
{
    /// <summary>
    /// The assert stops the helper early if the title is not showing. The click at (330, 138)
    /// starts a round, and the helper then waits until the scene has switched before it casts.
    /// </summary>
    private static GameScene StartRound(GameRun run)
    {
        Assert.IsType<TitleScene>(run.Scene);
        run.Click(330, 138);
        run.WaitFor(() => run.Scene is GameScene);
        return (GameScene)run.Scene;
    }

    /// <summary>
    /// The cast throws InvalidCastException if the named member's value is not a T, so a wrong type
    /// argument fails the test at once.
    /// </summary>
    private static T Get<T>(object owner, string name) => (T)GameRun.Get(owner, name);

    /// <summary>
    /// On the game thread: stops every figure far from the middle, where the given layer's figure
    /// then waits to be shot. With Factor 0 a figure neither rises nor falls; it drifts 1 px a
    /// frame to the right.
    /// </summary>
    private static Figure Aim(GameRun run, GameScene scene, byte layer) => run.On(() =>
    {
        // Every figure is parked at (700, 150) on layer 0, so only the one placed below is under
        // the test clicks at (400, 300).
        var figures = Get<Figure[]>(scene, "fabis");
        foreach (var figure in figures)
        {
            figure.Position = new Vector2(700, 150);
            figure.Factor = 0;
            figure.UpDown = 'd';
            figure.Direction = 'r';
            figure.Layer = 0;
        }
        // Slot 0 sits at x 396, 4 px left of the clicks at x 400, and its 1 px per frame drift to
        // the right moves it towards them.
        figures[0].Position = new Vector2(396, 300);
        figures[0].Layer = layer;
        return figures[0];
    });

    /// <summary>Passes round time through the scene's own Update.</summary>
    private static void Pass(GameRun run, GameScene scene, TimeSpan time) => run.On(() => scene.Update(new GameTime(TimeSpan.Zero, time)));

    [Fact]
    public void StartOpensARoundWithFiguresScoreClockGunAndCursor() => OwnProcess.Run(() =>
    {
        using var run = new GameRun();
        var scene = StartRound(run);
        // A new round has nine active figures.
        Assert.Equal(9, run.On(() => Get<Figure[]>(scene, "fabis").Count(f => f.Active)));

        run.MouseMove(200, 200);
        // The round keeps its cursor 7.5 px up and left of the pointer, so 200 becomes 192.5. The
        // test waits because the mouse move only shows up in a later frame.
        run.WaitFor(() => run.On(() => Get<Vector2>(scene, "cursorPos")) == new Vector2(200 - 7.5f, 200 - 7.5f));
        var screen = run.Screen();
        var numbers = Get<Sprite[]>(scene, "numbers");
        Assert.Equal(run.ColourOf(Get<Sprite>(scene, "cursor")), GameRun.Pixel(screen, 200, 200));
        // A score of zero is drawn as five numbers[0] glyphs, 16 px apart, at x 649, 665, 681, 697
        // and 713.
        for (var digit = 0; digit < 5; digit++)
            Assert.Equal(run.ColourOf(numbers[0]), GameRun.Pixel(screen, 649 + 16 * digit, 42));
        // The clock reads 1:2x in the round's first ten seconds.
        Assert.Equal(run.ColourOf(numbers[1]), GameRun.Pixel(screen, 58, 42));
        Assert.Equal(run.ColourOf(Get<Sprite>(scene, "colon")), GameRun.Pixel(screen, 74, 42));
        Assert.Equal(run.ColourOf(numbers[2]), GameRun.Pixel(screen, 90, 42));
        // The round opens with gun 2, whose sprite shows at (345, 15).
        Assert.Equal(run.ColourOf(Get<Sprite[]>(scene, "gun")[2]), GameRun.Pixel(screen, 345, 15));
    });

    [Fact]
    public void SingleShotsKillOnAFreshClickAfterTheGunsPause() => OwnProcess.Run(() =>
    {
        using var run = new GameRun();
        var scene = StartRound(run);
        var player = Get<Player>(scene, "player");
        int Points() => run.On(() => player.Points);

        // Gun 2, once the round's opening pause is over: a far figure is worth 50. Another click
        // some 200 ms later, within the gun's pause of 500 ms, does not fire.
        run.WaitFor(() => run.On(() => player.CanShoot.TotalMilliseconds <= 0));
        // The reference is kept so the test can later show that the slot holds a new figure.
        var target = Aim(run, scene, 0);
        run.Click(400, 300);
        Assert.Equal(50, Points());
        Pass(run, scene, TimeSpan.FromMilliseconds(200));
        Aim(run, scene, 0);
        run.Click(400, 300);
        Assert.Equal(50, Points());

        // The kill left a rising, fading death sprite, blood and a new figure in its slot.
        Assert.Equal(1, run.On(() => player.Killed));
        // After the kill, slot 0 holds a different, active figure.
        Assert.True(run.On(() => Get<Figure[]>(scene, "fabis")[0] != target && Get<Figure[]>(scene, "fabis")[0].Active));
        var death = run.On(() => Get<Figure[]>(scene, "fabisDeath").Single(d => d.Active));
        Assert.True(run.On(() => death.Position.Y < 300 && death.BlendValue < 1));
        // The blood lies on layer 0, the layer of the figure that was killed.
        Assert.Equal(0, run.On(() => Get<Blood[]>(scene, "bloods").Single(b => b.Active).Layer));

        // After the pause gun 2 fires again, on a fresh click only: held down, it fires no more.
        run.WaitFor(() => run.On(() => player.CanShoot.TotalMilliseconds <= 0));
        Aim(run, scene, 0);
        // Holding the button down fires once, giving 100 in all for two kills at 50.
        run.MouseDown(400, 300);
        Assert.Equal(100, Points());
        run.WaitFor(() => run.On(() => player.CanShoot.TotalMilliseconds <= 0));
        Aim(run, scene, 0);
        // Slot 0 is under the pointer again and the pause is over, yet a held button scores
        // nothing more.
        Assert.Equal(100, Points());
        // Releasing the button lets the next click count as fresh.
        run.MouseUp();

        // A miss scores nothing.
        run.Click(100, 100);
        Assert.Equal(100, Points());

        // With 55 s left gun 1 takes over: a middle figure is worth 35, and its pause of 250 ms is
        // over by the next click.
        Pass(run, scene, TimeSpan.FromSeconds(35));
        Aim(run, scene, 1);
        run.Click(400, 300);
        // 100 + 35 = 135, and one more kill gives 170.
        Assert.Equal(135, Points());
        Pass(run, scene, TimeSpan.FromMilliseconds(200));
        Aim(run, scene, 1);
        run.Click(400, 300);
        Assert.Equal(170, Points());
    });

    [Fact]
    public void TheMachineGunHitsOnEveryFrameTheButtonIsHeld() => OwnProcess.Run(() =>
    {
        using var run = new GameRun();
        var scene = StartRound(run);
        var player = Get<Player>(scene, "player");
        var sound = Get<SoundEffectInstance>(scene, "machineGun");
        // Passing 61 s of round time brings the clock to the part of the round where the machine
        // gun is in use.
        Pass(run, scene, TimeSpan.FromSeconds(61));

        Aim(run, scene, 2);
        run.MouseDown(400, 300);
        // Each hit on a layer 2 figure is worth 15.
        run.WaitFor(() => run.On(() => player.Points) == 15);
        Assert.Equal(SoundState.Playing, run.On(() => sound.State));
        // The kill refilled slot 0 with a new figure that is not under the pointer, so Aim puts
        // one there again before the second hit.
        Aim(run, scene, 2);
        run.WaitFor(() => run.On(() => player.Points) == 30);

        run.MouseUp();
        run.WaitFor(() => run.On(() => sound.State) == SoundState.Stopped);
        // After the button is let go, a pause of 1 to 125 ms is pending before the next shot.
        Assert.InRange(run.On(() => player.CanShoot.TotalMilliseconds), 1, 125);
    });

    [Fact]
    public void TheBackgroundStripsChangeWithTheKillCount() => OwnProcess.Run(() =>
    {
        using var run = new GameRun();
        var scene = StartRound(run);
        var player = Get<Player>(scene, "player");
        // Aim parks the figures away from the left edge, so no figure covers the sampled pixels at
        // x 10.
        Aim(run, scene, 0);

        // From 181 to 300 kills the strips stay as they were.
        foreach (var (killed, strip) in new[] { (30, 0), (31, 1), (61, 2), (91, 3), (121, 4), (151, 5), (250, 5), (301, 6) })
        {
            // Killed is set directly, and the frame captured next must show the matching strips.
            run.On(() => player.Killed = killed);
            var screen = run.Screen();
            Assert.Equal(run.ColourOf(Get<Sprite[]>(scene, "backGround2")[strip]), GameRun.Pixel(screen, 10, 470));
            Assert.Equal(run.ColourOf(Get<Sprite[]>(scene, "backGround3")[strip]), GameRun.Pixel(screen, 10, 560));
        }
    });

    [Fact]
    public void AtZeroTheRoundEndsOnTheScoreListWithItsPoints() => OwnProcess.Run(() =>
    {
        using var run = new GameRun();
        // Two rounds in one run check that each round adds an entry numbered by round, named
        // "Spiel 1", then "Spiel 2".
        for (var round = 1; round <= 2; round++)
        {
            var scene = StartRound(run);
            var player = Get<Player>(scene, "player");
            run.On(() => player.Points = 100 * round);

            // Passing time until 5 s are left must already have set timeOutPlayed.
            Pass(run, scene, run.On(() => player.Countdown) - TimeSpan.FromSeconds(5));
            Assert.True(run.On(() => Get<bool>(scene, "timeOutPlayed")));
            // Passing the rest of the countdown plus 1 ms takes it below zero, which ends the
            // round.
            Pass(run, scene, run.On(() => player.Countdown) + TimeSpan.FromMilliseconds(1));

            var title = Assert.IsType<TitleScene>(run.Scene);
            Assert.True(run.On(() => Get<Panel>(title, "scoreScreenPanel").IsVisible));
            Assert.Equal(round, run.On(() => Game1.ScoreList.Count));
            Assert.Equal("Spiel " + round, Game1.ScoreList[round - 1].Name);
            Assert.Equal(100 * round, Game1.ScoreList[round - 1].Score);
        }
    });

    [Fact]
    public void MTogglesMuteAndEscapeGoesBackToTheTitle() => OwnProcess.Run(() =>
    {
        using var run = new GameRun();
        StartRound(run);

        run.Key("m");
        Assert.True(run.On(() => MediaPlayer.IsMuted && SoundEffect.MasterVolume == 0));
        run.Key("m");
        Assert.False(run.On(() => MediaPlayer.IsMuted));
        // The second press restores the master volume to 0.5, the default that the title menu
        // tests also expect.
        Assert.Equal(0.5f, run.On(() => SoundEffect.MasterVolume), 3);

        // Escape in a round goes back to the title without ending the game, and a second Escape on
        // the title ends it.
        run.Key("Escape");
        var title = Assert.IsType<TitleScene>(run.Scene);
        Assert.True(run.On(() => Get<Panel>(title, "titleScreenPanel").IsVisible));
        Assert.False(run.HasEnded);
        run.Key("Escape");
        run.WaitForEnd();
    });

    [Fact]
    public void ScreenDegreesTurnIntoScreenDirections()
    {
        foreach (var (degree, x, y) in new[] { (0f, 0, -1), (90f, 1, 0), (180f, 0, 1), (270f, -1, 0) })
        {
            var radian = Utils.ConvertScreenDegreeToRadian(degree);
            Assert.Equal(x, Math.Cos(radian), 5);
            Assert.Equal(y, Math.Sin(radian), 5);
        }
    }
}
