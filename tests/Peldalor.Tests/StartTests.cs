/*
 * Starts the game and checks that it opens on the title at 800 × 600 with the window title set and
 * a repeating song playing. It then checks that the cursor and every button sprite are drawn where
 * expected, and that Escape ends the game.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Peldalor.Scenes;
using WolfpackLibrary.Graphics;
using Xunit;

namespace Peldalor.Tests;

public class StartTests
{
    [Fact]
    public void TheGameOpensOnTheTitleWithItsSongAndEscapeClosesIt() => OwnProcess.Run(() =>
    {
        using var run = new GameRun();
        var title = Assert.IsType<TitleScene>(run.Scene);
        Assert.Equal("Peldalor - the Game", run.On(() => run.Game.Window.Title));
        Assert.Equal(new Point(800, 600), run.On(() => run.Game.Window.ClientBounds.Size));
        Assert.Equal(MediaState.Playing, run.On(() => MediaPlayer.State));
        Assert.True(MediaPlayer.IsRepeating);

        run.MouseMove(200, 250);
        // On the title, cursorPos equals the pointer position, unlike the 7.5 px offset used in a
        // round.
        run.WaitFor(() => run.On(() => (Vector2)GameRun.Get(title, "cursorPos")) == new Vector2(200, 250));
        var screen = run.Screen();
        Color ColourOf(string sprite) => run.ColourOf((Sprite)GameRun.Get(title, sprite));
        Assert.Equal(ColourOf("backGround"), GameRun.Pixel(screen, 500, 400));
        // The pixel 3 px right of and below the pointer must come from the cursor sprite.
        Assert.Equal(ColourOf("cursor"), GameRun.Pixel(screen, 203, 253));
        Assert.Equal(ColourOf("startButtonTexture"), GameRun.Pixel(screen, 300, 135));
        Assert.Equal(ColourOf("quitButtonTexture"), GameRun.Pixel(screen, 380, 135));
        Assert.Equal(ColourOf("quitButton2Texture"), GameRun.Pixel(screen, 40, 130));
        Assert.Equal(ColourOf("scoreButtonTexture"), GameRun.Pixel(screen, 40, 100));
        Assert.Equal(ColourOf("optionButtonTexture"), GameRun.Pixel(screen, 40, 115));
        Assert.Equal(ColourOf("helpButtonTexture"), GameRun.Pixel(screen, 780, 80));

        // Escape on the title ends the game, and WaitForEnd returns once it has closed.
        run.Key("Escape");
        run.WaitForEnd();
    });
}
