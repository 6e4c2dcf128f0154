/*
 * Sets up the 800x600 windowed game, loads and loops the theme song at low volume, and configures
 * Gum UI input and canvas size. It then opens the title scene. ScoreList is a process-wide list
 * that starts empty on each Initialize and is shared with the game scene, which appends one entry
 * per finished round.
 */
using System.Collections.Generic;
using Peldalor.GameObjects;
using Peldalor.Scenes;
using Gum.Forms;
using Gum.Forms.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using MonoGameGum;
using WolfpackLibrary;
using WolfpackLibrary.Scenes;

namespace Peldalor;

public class Game1 : Core
{
    private Song _themeSong;
    public static List<HighScore> ScoreList;
   

    public Game1()
        : base("Peldalor - the Game", 800, 600, false, false)
    {
    }

    protected override void Initialize()
    {
        base.Initialize();

        Audio.SongVolume = 0.1f;
        Audio.SoundEffectVolume = 0.5f;
        // _themeSong is assigned in LoadContent, so it has to be loaded by the time this call runs
        // after base.Initialize.
        Audio.PlaySong(_themeSong, true);

        ScoreList = new List<HighScore>();

        InitializeGum();

        ChangeScene(new TitleScene(false));
    }

    private void InitializeGum()
    {
        GumService.Default.Initialize(this, DefaultVisualsVersion.V3);

        GumService.Default.ContentLoader.XnaContentManager = Content;

        FrameworkElement.KeyboardsForUiControl.Add(GumService.Default.Keyboard);
        FrameworkElement.GamePadsForUiControl.AddRange(GumService.Default.Gamepads);
        // Up and Down move UI focus backward and forward, so menus can be used without Tab.
        FrameworkElement.TabReverseKeyCombos.Add(new KeyCombo { PushedKey = Keys.Up });
        FrameworkElement.TabKeyCombos.Add(new KeyCombo { PushedKey = Keys.Down });

        // Matching the canvas to the back buffer keeps Gum layout coordinates equal to screen
        // pixels.
        GumService.Default.CanvasWidth = GraphicsDevice.PresentationParameters.BackBufferWidth;
        GumService.Default.CanvasHeight = GraphicsDevice.PresentationParameters.BackBufferHeight;
    }

    protected override void LoadContent()
    {
        _themeSong = Content.Load<Song>("audio/Wagon Wheel - Electronic");
    }
}
