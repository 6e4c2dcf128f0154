/*
 * Checks the title menu's panels: help credits, options and their volume buttons, the score list,
 * the three ways to quit, and keyboard focus. Whether something is drawn is judged by counting the
 * pixels in an area that differ from the known background colour (Marks), or by finding the right
 * edge of drawn text.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Gum.Forms.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Peldalor.GameObjects;
using Peldalor.Scenes;
using WolfpackLibrary;
using WolfpackLibrary.Graphics;
using Xunit;

namespace Peldalor.Tests;

public class TitleMenuTests
{
    /// <summary>
    /// These are the y positions of the left column's buttons, clicked at x 60. The StartTests
    /// pixel samples find the same buttons at rows 100, 115 and 130.
    /// </summary>
    private const int Option = 115, Score = 100, Quit2 = 131;

    private static TitleScene OpenTitle(GameRun run) => Assert.IsType<TitleScene>(run.Scene);

    private static bool Shown(GameRun run, TitleScene title, string panel) => run.On(() => ((Panel)GameRun.Get(title, panel)).IsVisible);

    private static Color ColourOf(GameRun run, TitleScene title, string sprite) => run.ColourOf((Sprite)GameRun.Get(title, sprite));

    /// <summary>Counts the pixels of an area that are not of the given colour.</summary>
    private static int Marks(Color[] screen, Rectangle area, Color background)
    {
        // Rectangle's Right and Bottom are exclusive, so the credits area checks 505 × 120 = 60600
        // pixels. An empty area gives 0.
        var count = 0;
        for (var y = area.Top; y < area.Bottom; y++)
            for (var x = area.Left; x < area.Right; x++)
                if (GameRun.Pixel(screen, x, y) != background)
                    count++;
        return count;
    }

    [Fact]
    public void HelpTogglesTheCreditsOnTheStartPanel() => OwnProcess.Run(() =>
    {
        using var run = new GameRun();
        var title = OpenTitle(run);
        var background = ColourOf(run, title, "backGround");
        var credits = new Rectangle(295, 460, 505, 120);

        run.Click(780, 80);
        // More than 500 pixels that are not background mean the credits text is drawn.
        Assert.True(Marks(run.Screen(), credits, background) > 500);

        // Opening the options hides the credits.
        run.Click(60, Option);
        Assert.Equal(0, Marks(run.Screen(), credits, background));

        // The home button at (40, 84) brings back the start panel with the credits still on, so
        // the help state outlives the panel switch.
        run.Click(40, 84);
        Assert.True(Marks(run.Screen(), credits, background) > 500);

        run.Click(780, 80);
        Assert.Equal(0, Marks(run.Screen(), credits, background));
    });

    [Fact]
    public void OptionsShowsItsPanelAndHomeGoesBack() => OwnProcess.Run(() =>
    {
        using var run = new GameRun();
        var title = OpenTitle(run);
        // (20, 80) shows plain background until the options panel puts its home button there.
        Assert.Equal(ColourOf(run, title, "backGround"), GameRun.Pixel(run.Screen(), 20, 80));

        run.Click(60, Option);
        Assert.True(Shown(run, title, "optionScreenPanel"));
        Assert.False(Shown(run, title, "titleScreenPanel"));
        var screen = run.Screen();
        Assert.Equal(ColourOf(run, title, "optionBackground"), GameRun.Pixel(screen, 400, 300));
        Assert.Equal(ColourOf(run, title, "homeButtonTexture"), GameRun.Pixel(screen, 20, 80));
        Assert.Equal(ColourOf(run, title, "spinUpButtonTexture"), GameRun.Pixel(screen, 610, 205));
        Assert.Equal(ColourOf(run, title, "spinDownButtonTexture"), GameRun.Pixel(screen, 610, 240));

        run.Click(40, 84);
        Assert.True(Shown(run, title, "titleScreenPanel"));
        Assert.False(Shown(run, title, "optionScreenPanel"));
        Assert.Equal(ColourOf(run, title, "backGround"), GameRun.Pixel(run.Screen(), 400, 300));
    });

    [Fact]
    public void VolumeButtonsStepByATenthWithinZeroAndOne() => OwnProcess.Run(() =>
    {
        using var run = new GameRun();
        OpenTitle(run);
        float Sound() => run.On(() => Core.Audio.SoundEffectVolume);
        float Music() => run.On(() => Core.Audio.SongVolume);

        // The volume buttons of the hidden options panel take no click.
        run.Click(610, 205);
        // The sound volume starts at 0.5.
        Assert.Equal(0.5f, Sound(), 3);

        run.Click(60, Option);
        // The spin up button at y 205 raises the sound volume by 0.1, and SoundEffect.MasterVolume
        // follows it.
        run.Click(610, 205);
        Assert.Equal(0.6f, Sound(), 3);
        Assert.Equal(0.6f, SoundEffect.MasterVolume, 3);
        // Five more steps from 0.6 would reach 1.1, but the value stops at 1.0.
        for (var i = 0; i < 5; i++)
            run.Click(610, 205);
        Assert.Equal(1.0f, Sound(), 3);
        // A click at y 215 lowers the sound volume by 0.1.
        run.Click(610, 215);
        Assert.Equal(0.9f, Sound(), 3);

        run.Click(610, 230);
        Assert.Equal(0.2f, Music(), 3);
        Assert.Equal(0.2f, MediaPlayer.Volume, 3);
        // Three steps down from 0.2 would go below zero, but the music volume stops at 0.0.
        for (var i = 0; i < 3; i++)
            run.Click(610, 240);
        Assert.Equal(0.0f, Music(), 3);
    });

    [Fact]
    public void ScoresShowTheLatestEntryThenTheTenBestSorted() => OwnProcess.Run(() =>
    {
        using var run = new GameRun();
        var title = OpenTitle(run);
        var background = ColourOf(run, title, "backGround");
        var scoreBackground = ColourOf(run, title, "scoreBackground");
        var font = (SpriteFont)GameRun.Get(title, "_font");

        // An empty list shows no rows.
        run.Click(60, Score);
        Assert.True(Shown(run, title, "scoreScreenPanel"));
        var screen = run.Screen();
        // The latest entry's row at y 151 and the best-ten area below it are both empty for an
        // empty list.
        Assert.Equal(0, Marks(screen, new Rectangle(475, 151, 325, 20), background));
        Assert.Equal(0, Marks(screen, new Rectangle(300, 205, 370, 230), scoreBackground));

        // The twelve scores are out of order, and the last one added is "Spiel 12" with 8, so it
        // must appear as the latest entry.
        int[] scores = { 5, 123456, 42, 9876543, 7, 31415926, 100, 2718, 161803398, 1, 99999, 8 };
        run.On(() =>
        {
            for (var i = 0; i < scores.Length; i++)
                Game1.ScoreList.Add(new HighScore { Name = "Spiel " + (i + 1), Score = scores[i] });
        });
        screen = run.Screen();

        // The right edge of the text drawn in a line, left of which the text starts.
        int RightEdge(int left, int top)
        {
            var edge = left;
            for (var y = top; y < top + 18; y++)
                for (var x = left; x < 800; x++)
                    if (GameRun.Pixel(screen, x, y) != background && GameRun.Pixel(screen, x, y) != scoreBackground)
                        edge = Math.Max(edge, x);
            return edge;
        }

        // The latest entry is drawn as "name - score" starting at x 475, and its drawn width must
        // match the font's measured width within -5 to +1 px.
        Assert.InRange(RightEdge(475, 151) - 475 - font.MeasureString("Spiel 12 - 8").X, -5, 1);
        var sorted = scores.OrderByDescending(s => s).Take(10).ToArray();
        // The ten best scores, from highest to lowest, fill rows 25 px apart from y 203, so
        // 161803398 comes first.
        for (var row = 0; row < 10; row++)
            Assert.InRange(RightEdge(620, 203 + 25 * row) - 620 - font.MeasureString(sorted[row].ToString()).X, -5, 1);
        // The eleventh row, at y 203 + 25 × 10 = 453, stays empty, so only ten of the twelve
        // entries are listed.
        Assert.Equal(620, RightEdge(620, 453));
    });

    [Fact]
    public void BothQuitButtonsAndEscapeCloseTheGame()
    {
        // The routes are the quit button at (400, 138), the left column's second quit button, and
        // Escape. Each runs the game as its own process.
        foreach (var quit in new Action<GameWindow>[] { w => w.Click(400, 138), w => w.Click(60, Quit2), w => w.Key("Escape") })
        {
            using var game = Process.Start(new ProcessStartInfo("dotnet", "Peldalor.dll") { WorkingDirectory = AppContext.BaseDirectory });
            try
            {
                // Input may come before the title scene is up, so it is given again until the game ends.
                var window = new GameWindow(game.Id);
                var clock = Stopwatch.StartNew();
                // The quit input is sent again every 500 ms until the game exits or 30 s have
                // passed.
                while (!game.WaitForExit(500) && clock.ElapsedMilliseconds < 30000)
                    quit(window);
                Assert.True(game.HasExited);
                // An exit code of 0 shows that the quit path closed the game normally.
                Assert.Equal(0, game.ExitCode);
            }
            finally
            {
                // A game that is still running is killed so that it does not outlive the test.
                if (!game.HasExited)
                    game.Kill();
            }
        }
    }

    [Fact]
    public void DownAndUpMoveTheFocusAndEnterClicksIt() => OwnProcess.Run(() =>
    {
        using var run = new GameRun();
        var title = OpenTitle(run);

        // The start panel's buttons in order: start, quit, quit 2, score, option, help.
        for (var i = 0; i < 5; i++)
            run.Key("Down");
        run.Key("Up");
        run.Key("Return");

        Assert.True(Shown(run, title, "scoreScreenPanel"));
        Assert.False(Shown(run, title, "titleScreenPanel"));
        Assert.False(run.HasEnded);
    });
}
