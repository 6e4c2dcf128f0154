/*
 * Runs the title screen as three full-screen Gum panels (title, options and score list) stacked
 * over one background and switched by click handlers. Each panel gets its own new buttons from the
 * factory methods, and every button takes its size and image from a sprite in the GUI atlas. The
 * sprite fields must be set by LoadContent before InitializeUI builds the buttons. Each frame,
 * Update copies the mouse position and lets Gum process input. Draw then paints the background,
 * the Gum UI, and a final batch with the text for the visible panel and the cursor.
 */
using System;
using System.Linq;
using Peldalor.GameObjects;
using WolfpackLibrary;
using WolfpackLibrary.Scenes;
using WolfpackLibrary.Graphics;
using WolfpackLibrary.Input;
using Gum;
using Gum.Forms;
using Gum.Forms.Controls;
using Gum.Forms.DefaultVisuals.V3;
using Gum.DataTypes;
using Gum.Wireframe;
using MonoGameGum;
using Gum.Managers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace Peldalor.Scenes
{
    /// <summary>
    /// Holds all title-screen state. Exactly one of the three panels is visible at any time: the
    /// panel setup starts with one, and each switching handler turns one on and the other two off.
    /// </summary>
    public class TitleScene : Scene
    {
        // Fonts und andere grafische Elemente
        private SpriteFont _font;
        /// <summary>
        /// backGround is drawn at the origin every frame. optionBackground and scoreBackground are
        /// drawn at (292, 200) only while their panel is visible.
        /// </summary>
        private Sprite backGround, optionBackground, scoreBackground;
        /// <summary>
        /// Each sprite gives one button kind its texture and its atlas source rectangle. That
        /// rectangle also sets the button's width and height.
        /// </summary>
        private Sprite startButtonTexture, quitButtonTexture, quitButton2Texture, optionButtonTexture, scoreButtonTexture, homeButtonTexture, helpButtonTexture;
        /// <summary>
        /// One pair of sprites serves both the sound-volume and the music-volume buttons.
        /// </summary>
        private Sprite spinUpButtonTexture, spinDownButtonTexture;
        /// <summary>
        /// Drawn last in Draw at cursorPos, so it stays above the Gum UI and all text.
        /// </summary>
        private Sprite cursor;
        /// <summary>
        /// The click sound played by every click handler.
        /// </summary>
        private SoundEffect uiSoundEffect;

        /// <summary>
        /// All three panels fill the screen and overlap. Which one is visible decides which buttons
        /// take clicks and what Draw adds on top.
        /// </summary>
        private Panel titleScreenPanel, optionScreenPanel, scoreScreenPanel;
        /// <summary>
        /// Read only while the title and score panels are created. True makes the scene open on the
        /// score list instead of the title menu.
        /// </summary>
        private bool scoreListVisible;
        /// <summary>
        /// Flipped by the help button. The info text is drawn only while this is true and the title
        /// panel is visible, so toggling it on another panel shows nothing until Home is pressed.
        /// </summary>
        private bool infoVisible;
        /// <summary>
        /// Stays Vector2.Zero until the first Update, so the first Draw may place the cursor at the
        /// top-left corner.
        /// </summary>
        private Vector2 cursorPos;

        /// <summary>
        /// Only stores the start flag and resets the cursor. The panels are built later, in
        /// Initialize.
        /// </summary>
        public TitleScene(bool ScoreListVisible)
        {
            scoreListVisible = ScoreListVisible;
            cursorPos = Vector2.Zero;
        }

        /// <summary>
        /// Calls the base first, then centres the mouse, then builds the UI. InitializeUI reads the
        /// sprite fields, so they must already be loaded here, or the first Region access throws a
        /// NullReferenceException.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // Turns on the core's exit-on-Escape setting while this scene runs.
            Core.ExitOnEscape = true;

            // Centres the mouse using integer halves of the back buffer. For example, an 800×600
            // buffer puts it at (400, 300).
            Core.Input.Mouse.SetPosition(Core.GraphicsDevice.PresentationParameters.BackBufferWidth / 2, Core.GraphicsDevice.PresentationParameters.BackBufferHeight / 2);

            // Must run after the sprites exist, because every button factory reads a sprite's
            // Region.
            InitializeUI();
        }

        /// <summary>
        /// Loads the font, the atlas sprites and the click sound that the UI and Draw rely on.
        /// </summary>
        public override void LoadContent()
        {
            // The single font used for every string drawn in Draw.
            _font = Core.Content.Load<SpriteFont>("fonts/Jersey25");

            // Every CreateSprite call below looks up a region by name, so each name must exist in
            // this atlas XML.
            TextureAtlas titleAtlas = TextureAtlas.FromFile(Content, "images/peldalor_gui_atlas.xml");
            cursor = titleAtlas.CreateSprite("mousecross");
            startButtonTexture = titleAtlas.CreateSprite("startbutton");
            quitButtonTexture = titleAtlas.CreateSprite("quitbutton");
            quitButton2Texture = titleAtlas.CreateSprite("quitbutton2");
            optionButtonTexture = titleAtlas.CreateSprite("optionbutton");
            scoreButtonTexture = titleAtlas.CreateSprite("scorebutton");
            homeButtonTexture = titleAtlas.CreateSprite("homebutton");
            helpButtonTexture = titleAtlas.CreateSprite("helpbutton");
            spinUpButtonTexture = titleAtlas.CreateSprite("spinupbutton");
            spinDownButtonTexture = titleAtlas.CreateSprite("spindownbutton");
            backGround = titleAtlas.CreateSprite("background");
            optionBackground = titleAtlas.CreateSprite("optionbg");
            scoreBackground = titleAtlas.CreateSprite("scorebg");

            // Loaded through Core.Content, like the font, while the atlas uses the scene's own
            // Content.
            uiSoundEffect = Core.Content.Load<SoundEffect>("audio/Click");
        }

        /// <summary>
        /// Rebuilds the whole Gum tree for this scene.
        /// </summary>
        private void InitializeUI()
        {
            // Leere Wurzel
            GumService.Default.Root.Children.Clear();

            // The root was cleared just before, so controls left by an earlier scene are gone. The
            // three panels are then added to the root in this order.
            CreateTitlePanel();
            CreateOptionsPanel();
            CreateScorePanel();
        }

        /// <summary>
        /// Builds the main menu. The factory calls create new Button objects, so this panel's
        /// buttons are separate from those on the other panels, even where they share a handler.
        /// </summary>
        private void CreateTitlePanel()
        {
            // Panel für das Startmenü
            titleScreenPanel = new Panel();
            // Fills the parent so child X/Y values act as positions on the whole screen.
            titleScreenPanel.Dock(Dock.Fill);
            // Hidden when the scene opens on the score list. Otherwise it is the one visible panel
            // at start.
            if (scoreListVisible) { titleScreenPanel.IsVisible = false; }
            titleScreenPanel.AddToRoot();

            // The title panel has start, both quit buttons, score, options and help, but no home
            // button.
            titleScreenPanel.AddChild(CreateStartButton());
            titleScreenPanel.AddChild(CreateQuitButton());
            titleScreenPanel.AddChild(CreateQuit2Button());
            titleScreenPanel.AddChild(CreateScoreButton());
            titleScreenPanel.AddChild(CreateOptionButton());
            titleScreenPanel.AddChild(CreateHelpButton());
        }

        /// <summary>
        /// Builds the options menu: the title buttons plus home and four volume buttons.
        /// </summary>
        private void CreateOptionsPanel()
        {
            // Panel für das Optionenmenü
            optionScreenPanel = new Panel();
            optionScreenPanel.Dock(Dock.Fill);
            // Always hidden at start. Only HandleOptionClicked shows it.
            optionScreenPanel.IsVisible = false;
            optionScreenPanel.AddToRoot();

            // Repeats the shared buttons so the same navigation works from this panel.
            optionScreenPanel.AddChild(CreateStartButton());
            optionScreenPanel.AddChild(CreateQuitButton());
            optionScreenPanel.AddChild(CreateQuit2Button());
            optionScreenPanel.AddChild(CreateHomeButton());
            optionScreenPanel.AddChild(CreateScoreButton());
            optionScreenPanel.AddChild(CreateOptionButton());
            optionScreenPanel.AddChild(CreateHelpButton());
            // The two sound buttons and the two music buttons use the same pair of arrow sprites,
            // 10 px apart vertically.
            optionScreenPanel.AddChild(CreateSpinUpSoundButton());
            optionScreenPanel.AddChild(CreateSpinDownSoundButton());
            optionScreenPanel.AddChild(CreateSpinUpMusicButton());
            optionScreenPanel.AddChild(CreateSpinDownMusicButton());
        }

        /// <summary>
        /// Builds the score menu. It has the same buttons as the title panel plus home. The list
        /// itself is drawn by Draw, not by Gum.
        /// </summary>
        private void CreateScorePanel()
        {
            // Panel für das Punktemenü
            scoreScreenPanel = new Panel();
            scoreScreenPanel.Dock(Dock.Fill);
            // Visible at start only when the scene was created with the score flag set, which
            // mirrors the title panel's rule.
            if (!scoreListVisible) { scoreScreenPanel.IsVisible = false; }
            scoreScreenPanel.AddToRoot();

            // The shared buttons are created fresh for this panel, like on the other two.
            scoreScreenPanel.AddChild(CreateStartButton());
            scoreScreenPanel.AddChild(CreateQuitButton());
            scoreScreenPanel.AddChild(CreateQuit2Button());
            scoreScreenPanel.AddChild(CreateHomeButton());
            scoreScreenPanel.AddChild(CreateScoreButton());
            scoreScreenPanel.AddChild(CreateOptionButton());
            scoreScreenPanel.AddChild(CreateHelpButton());
        }

        /// <summary>
        /// Pattern used by every button factory: give the position, use the sprite's source
        /// rectangle as absolute size, remove the text, draw only that atlas region as the
        /// background, and replace the focus and highlight styling with a light-blue tint on hover.
        /// </summary>
        private Button CreateStartButton()
        {
            Button buttonStart = new Button();
            // Pixel offsets inside the full-screen panel, so the button sits at the same screen
            // spot on every panel.
            buttonStart.X = 296;
            buttonStart.Y = 130;
            // With Absolute units, a region of, for example, 70×20 gives a 70×20 button, so the
            // hit area matches the image.
            buttonStart.Width = startButtonTexture.Region.SourceRectangle.Width;
            buttonStart.WidthUnits = DimensionUnitType.Absolute;
            buttonStart.Height = startButtonTexture.Region.SourceRectangle.Height;
            buttonStart.HeightUnits = DimensionUnitType.Absolute;
            // Null text leaves only the image visible.
            buttonStart.Text = null;
            // The same handler is attached to the start button on each panel that has one.
            buttonStart.Click += HandleStartClicked;

            // The cast assumes the default V3 ButtonVisual. Any other visual type would throw
            // InvalidCastException here.
            var startVisual = (ButtonVisual)buttonStart.Visual;
            startVisual.Background.Texture     = startButtonTexture.Region.Texture;
            // Custom addressing makes the background use the four Texture values below as its
            // source rectangle, instead of the whole atlas texture.
            startVisual.Background.TextureAddress = TextureAddress.Custom;
            startVisual.Background.TextureTop     = startButtonTexture.Region.SourceRectangle.Top;
            startVisual.Background.TextureLeft    = startButtonTexture.Region.SourceRectangle.Left;
            startVisual.Background.TextureHeight  = startButtonTexture.Region.SourceRectangle.Height;
            startVisual.Background.TextureWidth   = startButtonTexture.Region.SourceRectangle.Width;
            // White leaves the texture colours unchanged.
            startVisual.BackgroundColor = Microsoft.Xna.Framework.Color.White;

            // Clearing both states removes the default focus and hover styling. Highlighted then
            // gets only the light-blue tint on the background.
            startVisual.States.Focused.Clear();
            startVisual.States.Highlighted.Clear();
            startVisual.States.Highlighted.Apply =
                () => { startVisual.Background.Color = Microsoft.Xna.Framework.Color.LightBlue; };

            return buttonStart;
        }

        /// <summary>
        /// Same layout as the start button, at (373, 130). It closes the game.
        /// </summary>
        private Button CreateQuitButton()
        {
            Button buttonQuit = new Button();
            buttonQuit.X = 373;
            buttonQuit.Y = 130;
            buttonQuit.Width = quitButtonTexture.Region.SourceRectangle.Width;
            buttonQuit.WidthUnits = DimensionUnitType.Absolute;
            buttonQuit.Height = quitButtonTexture.Region.SourceRectangle.Height;
            buttonQuit.HeightUnits = DimensionUnitType.Absolute;
            buttonQuit.Text = null;
            // Shares HandleQuitClicked with the second quit button.
            buttonQuit.Click += HandleQuitClicked;

            var quitVisual = (ButtonVisual)buttonQuit.Visual;
            quitVisual.Background.Texture     = quitButtonTexture.Region.Texture;
            quitVisual.Background.TextureAddress = TextureAddress.Custom;
            quitVisual.Background.TextureTop     = quitButtonTexture.Region.SourceRectangle.Top;
            quitVisual.Background.TextureLeft    = quitButtonTexture.Region.SourceRectangle.Left;
            quitVisual.Background.TextureHeight  = quitButtonTexture.Region.SourceRectangle.Height;
            quitVisual.Background.TextureWidth   = quitButtonTexture.Region.SourceRectangle.Width;
            quitVisual.BackgroundColor = Microsoft.Xna.Framework.Color.White;

            quitVisual.States.Focused.Clear();
            quitVisual.States.Highlighted.Clear();
            quitVisual.States.Highlighted.Apply =
                () => { quitVisual.Background.Color = Microsoft.Xna.Framework.Color.LightBlue; };

            return buttonQuit;
        }

        /// <summary>
        /// A second quit button with its own sprite, at (33, 124). Clicking it does the same as the
        /// first.
        /// </summary>
        private Button CreateQuit2Button()
        {
            Button buttonQuit2 = new Button();
            buttonQuit2.X = 33;
            buttonQuit2.Y = 124;
            buttonQuit2.Width = quitButton2Texture.Region.SourceRectangle.Width;
            buttonQuit2.WidthUnits = DimensionUnitType.Absolute;
            buttonQuit2.Height = quitButton2Texture.Region.SourceRectangle.Height;
            buttonQuit2.HeightUnits = DimensionUnitType.Absolute;
            buttonQuit2.Text = null;
            // Same handler as the other quit button, so both exit the game.
            buttonQuit2.Click += HandleQuitClicked;

            var quitVisual2 = (ButtonVisual)buttonQuit2.Visual;
            quitVisual2.Background.Texture     = quitButton2Texture.Region.Texture;
            quitVisual2.Background.TextureAddress = TextureAddress.Custom;
            quitVisual2.Background.TextureTop     = quitButton2Texture.Region.SourceRectangle.Top;
            quitVisual2.Background.TextureLeft    = quitButton2Texture.Region.SourceRectangle.Left;
            quitVisual2.Background.TextureHeight  = quitButton2Texture.Region.SourceRectangle.Height;
            quitVisual2.Background.TextureWidth   = quitButton2Texture.Region.SourceRectangle.Width;
            quitVisual2.BackgroundColor = Microsoft.Xna.Framework.Color.White;

            quitVisual2.States.Focused.Clear();
            quitVisual2.States.Highlighted.Clear();
            quitVisual2.States.Highlighted.Apply =
                () => { quitVisual2.Background.Color = Microsoft.Xna.Framework.Color.LightBlue; };

            return buttonQuit2;
        }

        /// <summary>
        /// Opens the score panel. It sits at (32, 92), 16 px above the options button.
        /// </summary>
        private Button CreateScoreButton()
        {
            Button buttonScore = new Button();
            buttonScore.X = 32;
            buttonScore.Y = 92;
            buttonScore.Width = scoreButtonTexture.Region.SourceRectangle.Width;
            buttonScore.WidthUnits = DimensionUnitType.Absolute;
            buttonScore.Height = scoreButtonTexture.Region.SourceRectangle.Height;
            buttonScore.HeightUnits = DimensionUnitType.Absolute;
            buttonScore.Text = null;
            // Also works from the score panel itself, where it just keeps that panel visible.
            buttonScore.Click += HandleScoreClicked;

            var scoreVisual = (ButtonVisual)buttonScore.Visual;
            scoreVisual.Background.Texture     = scoreButtonTexture.Region.Texture;
            scoreVisual.Background.TextureAddress = TextureAddress.Custom;
            scoreVisual.Background.TextureTop     = scoreButtonTexture.Region.SourceRectangle.Top;
            scoreVisual.Background.TextureLeft    = scoreButtonTexture.Region.SourceRectangle.Left;
            scoreVisual.Background.TextureHeight  = scoreButtonTexture.Region.SourceRectangle.Height;
            scoreVisual.Background.TextureWidth   = scoreButtonTexture.Region.SourceRectangle.Width;
            scoreVisual.BackgroundColor = Microsoft.Xna.Framework.Color.White;

            scoreVisual.States.Focused.Clear();
            scoreVisual.States.Highlighted.Clear();
            scoreVisual.States.Highlighted.Apply =
                () => { scoreVisual.Background.Color = Microsoft.Xna.Framework.Color.LightBlue; };

            return buttonScore;
        }

        /// <summary>
        /// Opens the options panel, from (32, 108).
        /// </summary>
        private Button CreateOptionButton()
        {
            Button buttonOption = new Button();
            buttonOption.X = 32;
            buttonOption.Y = 108;
            buttonOption.Width = optionButtonTexture.Region.SourceRectangle.Width;
            buttonOption.WidthUnits = DimensionUnitType.Absolute;
            buttonOption.Height = optionButtonTexture.Region.SourceRectangle.Height;
            buttonOption.HeightUnits = DimensionUnitType.Absolute;
            buttonOption.Text = null;
            buttonOption.Click += HandleOptionClicked;

            var optionVisual = (ButtonVisual)buttonOption.Visual;
            optionVisual.Background.Texture     = optionButtonTexture.Region.Texture;
            optionVisual.Background.TextureAddress = TextureAddress.Custom;
            optionVisual.Background.TextureTop     = optionButtonTexture.Region.SourceRectangle.Top;
            optionVisual.Background.TextureLeft    = optionButtonTexture.Region.SourceRectangle.Left;
            optionVisual.Background.TextureHeight  = optionButtonTexture.Region.SourceRectangle.Height;
            optionVisual.Background.TextureWidth   = optionButtonTexture.Region.SourceRectangle.Width;
            optionVisual.BackgroundColor = Microsoft.Xna.Framework.Color.White;

            optionVisual.States.Focused.Clear();
            optionVisual.States.Highlighted.Clear();
            optionVisual.States.Highlighted.Apply =
                () => { optionVisual.Background.Color = Microsoft.Xna.Framework.Color.LightBlue; };

            return buttonOption;
        }

        /// <summary>
        /// Returns to the title panel. It is added only to the options and score panels.
        /// </summary>
        private Button CreateHomeButton()
        {
            Button buttonHome = new Button();
            buttonHome.X = 16;
            buttonHome.Y = 77;
            buttonHome.Width = homeButtonTexture.Region.SourceRectangle.Width;
            buttonHome.WidthUnits = DimensionUnitType.Absolute;
            buttonHome.Height = homeButtonTexture.Region.SourceRectangle.Height;
            buttonHome.HeightUnits = DimensionUnitType.Absolute;
            buttonHome.Text = null;
            // Restores the title panel and hides the other two.
            buttonHome.Click += HandleHomeClicked;

            var homeVisual = (ButtonVisual)buttonHome.Visual;
            homeVisual.Background.Texture     = homeButtonTexture.Region.Texture;
            homeVisual.Background.TextureAddress = TextureAddress.Custom;
            homeVisual.Background.TextureTop     = homeButtonTexture.Region.SourceRectangle.Top;
            homeVisual.Background.TextureLeft    = homeButtonTexture.Region.SourceRectangle.Left;
            homeVisual.Background.TextureHeight  = homeButtonTexture.Region.SourceRectangle.Height;
            homeVisual.Background.TextureWidth   = homeButtonTexture.Region.SourceRectangle.Width;
            homeVisual.BackgroundColor = Microsoft.Xna.Framework.Color.White;

            homeVisual.States.Focused.Clear();
            homeVisual.States.Highlighted.Clear();
            homeVisual.States.Highlighted.Apply =
                () => { homeVisual.Background.Color = Microsoft.Xna.Framework.Color.LightBlue; };

            return buttonHome;
        }

        /// <summary>
        /// Toggles the info text, from (769, 73). It changes no panel.
        /// </summary>
        private Button CreateHelpButton()
        {
            Button buttonHelp = new Button();
            buttonHelp.X = 769;
            buttonHelp.Y = 73;
            buttonHelp.Width = helpButtonTexture.Region.SourceRectangle.Width;
            buttonHelp.WidthUnits = DimensionUnitType.Absolute;
            buttonHelp.Height = helpButtonTexture.Region.SourceRectangle.Height;
            buttonHelp.HeightUnits = DimensionUnitType.Absolute;
            buttonHelp.Text = null;
            // Also present on the options and score panels, where the flag changes but nothing is
            // drawn for it.
            buttonHelp.Click += HandleHelpClicked;

            var helpVisual = (ButtonVisual)buttonHelp.Visual;
            helpVisual.Background.Texture     = helpButtonTexture.Region.Texture;
            helpVisual.Background.TextureAddress = TextureAddress.Custom;
            helpVisual.Background.TextureTop     = helpButtonTexture.Region.SourceRectangle.Top;
            helpVisual.Background.TextureLeft    = helpButtonTexture.Region.SourceRectangle.Left;
            helpVisual.Background.TextureHeight  = helpButtonTexture.Region.SourceRectangle.Height;
            helpVisual.Background.TextureWidth   = helpButtonTexture.Region.SourceRectangle.Width;
            helpVisual.BackgroundColor = Microsoft.Xna.Framework.Color.White;

            helpVisual.States.Focused.Clear();
            helpVisual.States.Highlighted.Clear();
            helpVisual.States.Highlighted.Apply =
                () => { helpVisual.Background.Color = Microsoft.Xna.Framework.Color.LightBlue; };

            return buttonHelp;
        }

        /// <summary>
        /// Raises the sound-effect volume. It sits at (605, 202), just above its down button.
        /// </summary>
        private Button CreateSpinUpSoundButton()
        {
            Button buttonSpinUpSound = new Button();
            buttonSpinUpSound.X = 605;
            buttonSpinUpSound.Y = 202;
            buttonSpinUpSound.Width = spinUpButtonTexture.Region.SourceRectangle.Width;
            buttonSpinUpSound.WidthUnits = DimensionUnitType.Absolute;
            buttonSpinUpSound.Height = spinUpButtonTexture.Region.SourceRectangle.Height;
            buttonSpinUpSound.HeightUnits = DimensionUnitType.Absolute;
            buttonSpinUpSound.Text = null;
            // Each click adds one 0.1 step, up to 1.0.
            buttonSpinUpSound.Click += HandleSpinUpSoundClicked;

            var spinupVisual = (ButtonVisual)buttonSpinUpSound.Visual;
            spinupVisual.Background.Texture     = spinUpButtonTexture.Region.Texture;
            spinupVisual.Background.TextureAddress = TextureAddress.Custom;
            spinupVisual.Background.TextureTop     = spinUpButtonTexture.Region.SourceRectangle.Top;
            spinupVisual.Background.TextureLeft    = spinUpButtonTexture.Region.SourceRectangle.Left;
            spinupVisual.Background.TextureHeight  = spinUpButtonTexture.Region.SourceRectangle.Height;
            spinupVisual.Background.TextureWidth   = spinUpButtonTexture.Region.SourceRectangle.Width;
            spinupVisual.BackgroundColor = Microsoft.Xna.Framework.Color.White;

            spinupVisual.States.Focused.Clear();
            spinupVisual.States.Highlighted.Clear();
            spinupVisual.States.Highlighted.Apply =
                () => { spinupVisual.Background.Color = Microsoft.Xna.Framework.Color.LightBlue; };

            return buttonSpinUpSound;
        }

        /// <summary>
        /// Lowers the sound-effect volume, 10 px below the up button.
        /// </summary>
        private Button CreateSpinDownSoundButton()
        {
            Button buttonSpinDownSound = new Button();
            buttonSpinDownSound.X = 605;
            buttonSpinDownSound.Y = 212;
            buttonSpinDownSound.Width = spinDownButtonTexture.Region.SourceRectangle.Width;
            buttonSpinDownSound.WidthUnits = DimensionUnitType.Absolute;
            buttonSpinDownSound.Height = spinDownButtonTexture.Region.SourceRectangle.Height;
            buttonSpinDownSound.HeightUnits = DimensionUnitType.Absolute;
            buttonSpinDownSound.Text = null;
            // Each click removes one 0.1 step, down to 0.0.
            buttonSpinDownSound.Click += HandleSpinDownSoundClicked;

            var spindownVisual = (ButtonVisual)buttonSpinDownSound.Visual;
            spindownVisual.Background.Texture     = spinDownButtonTexture.Region.Texture;
            spindownVisual.Background.TextureAddress = TextureAddress.Custom;
            spindownVisual.Background.TextureTop     = spinDownButtonTexture.Region.SourceRectangle.Top;
            spindownVisual.Background.TextureLeft    = spinDownButtonTexture.Region.SourceRectangle.Left;
            spindownVisual.Background.TextureHeight  = spinDownButtonTexture.Region.SourceRectangle.Height;
            spindownVisual.Background.TextureWidth   = spinDownButtonTexture.Region.SourceRectangle.Width;
            spindownVisual.BackgroundColor = Microsoft.Xna.Framework.Color.White;

            spindownVisual.States.Focused.Clear();
            spindownVisual.States.Highlighted.Clear();
            spindownVisual.States.Highlighted.Apply =
                () => { spindownVisual.Background.Color = Microsoft.Xna.Framework.Color.LightBlue; };

            return buttonSpinDownSound;
        }

        /// <summary>
        /// Raises the music volume, at (605, 227), using the same up-arrow sprite as the sound
        /// control.
        /// </summary>
        private Button CreateSpinUpMusicButton()
        {
            Button buttonSpinUpMusic = new Button();
            buttonSpinUpMusic.X = 605;
            buttonSpinUpMusic.Y = 227;
            buttonSpinUpMusic.Width = spinUpButtonTexture.Region.SourceRectangle.Width;
            buttonSpinUpMusic.WidthUnits = DimensionUnitType.Absolute;
            buttonSpinUpMusic.Height = spinUpButtonTexture.Region.SourceRectangle.Height;
            buttonSpinUpMusic.HeightUnits = DimensionUnitType.Absolute;
            buttonSpinUpMusic.Text = null;
            // Changes SongVolume rather than SoundEffectVolume.
            buttonSpinUpMusic.Click += HandleSpinUpMusicClicked;

            var spinupVisual = (ButtonVisual)buttonSpinUpMusic.Visual;
            spinupVisual.Background.Texture     = spinUpButtonTexture.Region.Texture;
            spinupVisual.Background.TextureAddress = TextureAddress.Custom;
            spinupVisual.Background.TextureTop     = spinUpButtonTexture.Region.SourceRectangle.Top;
            spinupVisual.Background.TextureLeft    = spinUpButtonTexture.Region.SourceRectangle.Left;
            spinupVisual.Background.TextureHeight  = spinUpButtonTexture.Region.SourceRectangle.Height;
            spinupVisual.Background.TextureWidth   = spinUpButtonTexture.Region.SourceRectangle.Width;
            spinupVisual.BackgroundColor = Microsoft.Xna.Framework.Color.White;

            spinupVisual.States.Focused.Clear();
            spinupVisual.States.Highlighted.Clear();
            spinupVisual.States.Highlighted.Apply =
                () => { spinupVisual.Background.Color = Microsoft.Xna.Framework.Color.LightBlue; };

            return buttonSpinUpMusic;
        }

        /// <summary>
        /// Lowers the music volume, 10 px below its up button.
        /// </summary>
        private Button CreateSpinDownMusicButton()
        {
            Button buttonSpinDownMusic = new Button();
            buttonSpinDownMusic.X = 605;
            buttonSpinDownMusic.Y = 237;
            buttonSpinDownMusic.Width = spinDownButtonTexture.Region.SourceRectangle.Width;
            buttonSpinDownMusic.WidthUnits = DimensionUnitType.Absolute;
            buttonSpinDownMusic.Height = spinDownButtonTexture.Region.SourceRectangle.Height;
            buttonSpinDownMusic.HeightUnits = DimensionUnitType.Absolute;
            buttonSpinDownMusic.Text = null;
            // Changes SongVolume in 0.1 steps, down to 0.0.
            buttonSpinDownMusic.Click += HandleSpinDownMusicClicked;

            var spindownVisual = (ButtonVisual)buttonSpinDownMusic.Visual;
            spindownVisual.Background.Texture     = spinDownButtonTexture.Region.Texture;
            spindownVisual.Background.TextureAddress = TextureAddress.Custom;
            spindownVisual.Background.TextureTop     = spinDownButtonTexture.Region.SourceRectangle.Top;
            spindownVisual.Background.TextureLeft    = spinDownButtonTexture.Region.SourceRectangle.Left;
            spindownVisual.Background.TextureHeight  = spinDownButtonTexture.Region.SourceRectangle.Height;
            spindownVisual.Background.TextureWidth   = spinDownButtonTexture.Region.SourceRectangle.Width;
            spindownVisual.BackgroundColor = Microsoft.Xna.Framework.Color.White;

            spindownVisual.States.Focused.Clear();
            spindownVisual.States.Highlighted.Clear();
            spindownVisual.States.Highlighted.Apply =
                () => { spindownVisual.Background.Color = Microsoft.Xna.Framework.Color.LightBlue; };

            return buttonSpinDownMusic;
        }

        /// <summary>
        /// Plays the click, then swaps in a new GameScene. This scene's panels stay in the Gum root
        /// until the next scene clears it.
        /// </summary>
        private void HandleStartClicked(object sender, EventArgs e)
        {
            // Starten
            Core.Audio.PlaySoundEffect(uiSoundEffect);
            // A fresh GameScene is created on every click.
            Core.ChangeScene(new GameScene());
        }

        /// <summary>
        /// Plays the click, then asks the game to exit. The sound call is made first.
        /// </summary>
        private void HandleQuitClicked(object sender, EventArgs e)
        {
            // Spiel beenden
            Core.Audio.PlaySoundEffect(uiSoundEffect);
            // Asks the game instance to exit.
            Core.Instance.Exit();
        }

        /// <summary>
        /// Shows the options panel and hides the other two. This also switches which extra layer
        /// Draw paints.
        /// </summary>
        private void HandleOptionClicked(object sender, EventArgs e)
        {
            // Menü für Optionen
            Core.Audio.PlaySoundEffect(uiSoundEffect);
            // All three flags are set every time, so exactly one panel stays visible.
            titleScreenPanel.IsVisible = false;
            optionScreenPanel.IsVisible = true;
            scoreScreenPanel.IsVisible = false;
        }

        /// <summary>
        /// Shows the score panel. Draw then lists the stored scores over it.
        /// </summary>
        private void HandleScoreClicked(object sender, EventArgs e)
        {
            // Punkteliste anzeigen
            Core.Audio.PlaySoundEffect(uiSoundEffect);
            titleScreenPanel.IsVisible = false;
            optionScreenPanel.IsVisible = false;
            scoreScreenPanel.IsVisible = true;
        }

        /// <summary>
        /// Returns to the title panel. The info text reappears if infoVisible is still set.
        /// </summary>
        private void HandleHomeClicked(object sender, EventArgs e)
        {
            // Zum Startmenü zurück
            Core.Audio.PlaySoundEffect(uiSoundEffect);
            titleScreenPanel.IsVisible = true;
            optionScreenPanel.IsVisible = false;
            scoreScreenPanel.IsVisible = false;
        }

        /// <summary>
        /// Flips infoVisible. The branches act the same as infoVisible = !infoVisible.
        /// </summary>
        private void HandleHelpClicked(object sender, EventArgs e)
        {
            // Info anzeigen/ausblenden
            Core.Audio.PlaySoundEffect(uiSoundEffect);
            if (infoVisible)
            {
                infoVisible = false;
            }
            else
            {
                infoVisible = true;
            }
        }

        /// <summary>
        /// Adds 0.1 and then clamps. For example, 0.95 becomes 1.05 and then 1.0. Repeated float
        /// steps can leave values such as 0.70000005.
        /// </summary>
        private void HandleSpinUpSoundClicked(object sender, EventArgs e)
        {
            // The click is played only after the volume has changed.
            Core.Audio.SoundEffectVolume += 0.1f;
            if (Core.Audio.SoundEffectVolume > 1.0f)
            {
                Core.Audio.SoundEffectVolume = 1.0f;
            }
            Core.Audio.PlaySoundEffect(uiSoundEffect);
        }

        /// <summary>
        /// Subtracts 0.1 and clamps at 0. For example, 0.05 becomes -0.05 and then 0.0.
        /// </summary>
        private void HandleSpinDownSoundClicked(object sender, EventArgs e)
        {
            Core.Audio.SoundEffectVolume -= 0.1f;
            if (Core.Audio.SoundEffectVolume < 0.0f)
            {
                Core.Audio.SoundEffectVolume = 0.0f;
            }
            Core.Audio.PlaySoundEffect(uiSoundEffect);
        }

        /// <summary>
        /// The same step-and-clamp as the sound control, applied to SongVolume.
        /// </summary>
        private void HandleSpinUpMusicClicked(object sender, EventArgs e)
        {
            Core.Audio.SongVolume += 0.1f;
            if (Core.Audio.SongVolume > 1.0f)
            {
                Core.Audio.SongVolume = 1.0f;
            }
            Core.Audio.PlaySoundEffect(uiSoundEffect);
        }

        /// <summary>
        /// Lowers SongVolume by 0.1 and clamps at 0.0, then plays the click.
        /// </summary>
        private void HandleSpinDownMusicClicked(object sender, EventArgs e)
        {
            Core.Audio.SongVolume -= 0.1f;
            if (Core.Audio.SongVolume < 0.0f)
            {
                Core.Audio.SongVolume = 0.0f;
            }
            Core.Audio.PlaySoundEffect(uiSoundEffect);
        }

        /// <summary>
        /// Stores the mouse position before Gum runs. Gum's update is where hover states change and
        /// the click handlers above fire.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Copied each frame so Draw places the cursor at this frame's mouse position.
            cursorPos = new Vector2(Core.Input.Mouse.X, Core.Input.Mouse.Y);
            GumService.Default.Update(gameTime);
        }

        /// <summary>
        /// Draws three layers in order: the background in one sprite batch, the Gum UI, then text
        /// and cursor in a second batch. Reordering them would hide the UI or the text.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Clears the frame before any layer is drawn.
            Core.GraphicsDevice.Clear(Microsoft.Xna.Framework.Color.CornflowerBlue);

            // Beginne Zeichnung mit PointClamp SamplerState
            Core.SpriteBatch.Begin(
                samplerState: Microsoft.Xna.Framework.Graphics.SamplerState.PointClamp);

            // Zeichne die Bilder 
            backGround.Draw(Core.SpriteBatch, Vector2.Zero);

            // Ends the first batch before Gum draws, so the background is finished and lies under
            // the UI.
            Core.SpriteBatch.End();

            // Zeichne GUI
            GumService.Default.Draw();

            // Zeichne Text und Cursor
            Core.SpriteBatch.Begin(
                samplerState: Microsoft.Xna.Framework.Graphics.SamplerState.PointClamp);

            // The info lines need both the title panel and the help flag. The five-line block
            // starts at y 460 and steps 20 px.
            if (titleScreenPanel.IsVisible && infoVisible)
            {
                Core.SpriteBatch.DrawString(_font, "erstellt mit:", new Vector2(295, 460), Microsoft.Xna.Framework.Color.AntiqueWhite);
                Core.SpriteBatch.DrawString(_font, "MonoGame Framework (monogame.net)", new Vector2(315, 480), Microsoft.Xna.Framework.Color.WhiteSmoke);
                Core.SpriteBatch.DrawString(_font, "UI Gum FlatRedBall (docs.flatredball.com/gum)", new Vector2(315, 500), Microsoft.Xna.Framework.Color.WhiteSmoke);
                Core.SpriteBatch.DrawString(_font, "Musik:", new Vector2(295, 520), Microsoft.Xna.Framework.Color.AntiqueWhite);
                Core.SpriteBatch.DrawString(_font, "'Wagon Wheel - Electronic' Kevin MacLeod (incompetech.com)", new Vector2(315, 540), Microsoft.Xna.Framework.Color.WhiteSmoke);
                Core.SpriteBatch.DrawString(_font, "Licensed under Creative Commons: By Attribution 4.0", new Vector2(315, 560), Microsoft.Xna.Framework.Color.WhiteSmoke);
            }

            // The options panel gets a backdrop at (292, 200) and its heading. Both are drawn
            // after Gum, so they cover any UI in that area.
            if (optionScreenPanel.IsVisible)
            {
                optionBackground.Draw(Core.SpriteBatch, new Vector2(292, 200));
                Core.SpriteBatch.DrawString(_font, "Optionen", new Vector2(287, 98), Microsoft.Xna.Framework.Color.White);
            }

            // The score panel gets the same backdrop position and heading spot as the options
            // panel.
            if (scoreScreenPanel.IsVisible)
            {
                scoreBackground.Draw(Core.SpriteBatch, new Vector2(292, 200));
                Core.SpriteBatch.DrawString(_font, "Punktliste", new Vector2(287, 98), Microsoft.Xna.Framework.Color.White);

                // Last() throws on an empty list, so the most recently added entry is shown at
                // (475, 151) only when the list has at least one entry.
                if (Game1.ScoreList.Count > 0)
                {
                    // This shows the last-added entry, not the best one. It may also appear again
                    // in the sorted rows below.
                    Core.SpriteBatch.DrawString(_font, Game1.ScoreList.Last().Name + " - " + Game1.ScoreList.Last().Score.ToString(), new Vector2(475, 151), Microsoft.Xna.Framework.Color.Blue);
                }
                // The row index starts at 1, so the first row is at y 178 + 25 = 203 and the tenth
                // at 428.
                int i = 1;
                // Sorted highest score first. OrderByDescending is stable, so equal scores keep
                // their list order.
                foreach (HighScore data in Game1.ScoreList.OrderByDescending(x => x.Score))
                {
                    // Names are at x 345 and scores at x 620 on the same row.
                    Core.SpriteBatch.DrawString(_font, data.Name, new Vector2(345, 178 + (25 * i)), Microsoft.Xna.Framework.Color.Black);
                    Core.SpriteBatch.DrawString(_font, data.Score.ToString(), new Vector2(620, 178 + (25 * i)), Microsoft.Xna.Framework.Color.Black);
                    i += 1;
                    // Stops once i reaches 11, so at most ten rows are drawn. A shorter list just
                    // draws fewer.
                    if (i == 11) { break; }
                }
            }

            // Drawn after all text so the cursor is never covered.
            cursor.Draw(Core.SpriteBatch, cursorPos);

            // Ends the second batch so the text and cursor are drawn this frame.
            Core.SpriteBatch.End();
        }
    }
}
