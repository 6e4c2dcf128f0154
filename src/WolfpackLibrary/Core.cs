using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using WolfpackLibrary.Input;
using WolfpackLibrary.Scenes;

namespace WolfpackLibrary;

/// <summary>
/// Base game of the engine library. It owns the graphics, content, input and audio services that
/// scenes reach through its statics, and runs one active scene at a time.
/// </summary>
public class Core : Game
{
    private readonly GraphicsDeviceManager _graphics;
    private Scene _activeScene;
    private Scene _nextScene;

    public static Core Instance { get; private set; }
    public static new GraphicsDevice GraphicsDevice { get; private set; }
    public static SpriteBatch SpriteBatch { get; private set; }
    public static new ContentManager Content { get; private set; }
    public static InputManager Input { get; private set; }
    public static AudioController Audio { get; private set; }

    /// <summary>
    /// While true, a fresh press of Escape closes the game.
    /// </summary>
    public static bool ExitOnEscape { get; set; }

    /// <param name="mouseVisible">Shows the system mouse pointer; false when the scenes draw their own cursor.</param>
    public Core(string title, int width, int height, bool fullScreen, bool mouseVisible)
    {
        Instance = this;

        _graphics = new GraphicsDeviceManager(this)
        {
            PreferredBackBufferWidth = width,
            PreferredBackBufferHeight = height,
            IsFullScreen = fullScreen
        };

        Window.Title = title;
        IsMouseVisible = mouseVisible;

        Content = base.Content;
        Content.RootDirectory = "Content";
    }

    protected override void Initialize()
    {
        GraphicsDevice = base.GraphicsDevice;
        SpriteBatch = new SpriteBatch(GraphicsDevice);
        Input = new InputManager();
        Audio = new AudioController();

        base.Initialize();
    }

    protected override void Update(GameTime gameTime)
    {
        Input.Update();

        // Only a fresh press counts, so the Escape that leaves a round does not also close the
        // title scene that follows it.
        if (ExitOnEscape && Input.Keyboard.WasKeyJustPressed(Keys.Escape))
            Exit();

        // The switch happens before the update, so a new scene is always updated before it is
        // first drawn.
        if (_nextScene != null)
            TransitionScene();

        _activeScene?.Update(gameTime);

        base.Update(gameTime);
    }

    protected override void Draw(GameTime gameTime)
    {
        _activeScene?.Draw(gameTime);

        base.Draw(gameTime);
    }

    /// <summary>
    /// Requests a scene change. The current scene ends at the start of the next frame.
    /// </summary>
    public static void ChangeScene(Scene next)
    {
        Instance._nextScene = next;
    }

    private void TransitionScene()
    {
        _activeScene?.Dispose();

        _activeScene = _nextScene;
        _nextScene = null;

        _activeScene.Initialize();
    }
}
