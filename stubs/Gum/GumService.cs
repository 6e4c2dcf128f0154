// Stand-in for part of the Gum UI library (not served here): the service that updates and draws
// the control tree on MonoGame. Written from the game's calls. Mouse: hover applies a button's
// highlighted state, and a left press and release over the same button clicks it. Keyboard and
// gamepads: the tab combos (or D-pad down and up) move the focus over the visible buttons, and
// Enter (or A) clicks the focused one. Only buttons whose parents are all visible are drawn or hit.

using System.Collections.Generic;
using System.Linq;
using Gum.Forms;
using Gum.Forms.Controls;
using Gum.Forms.DefaultVisuals.V3;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MonoGameGum;

public class GumService
{
    public static GumService Default { get; } = new GumService();

    public ContentLoader ContentLoader { get; } = new ContentLoader();
    public GumKeyboard Keyboard { get; } = new GumKeyboard();
    public GumGamePad[] Gamepads { get; } =
    {
        new GumGamePad(PlayerIndex.One), new GumGamePad(PlayerIndex.Two),
        new GumGamePad(PlayerIndex.Three), new GumGamePad(PlayerIndex.Four)
    };

    /// <summary>
    /// Size of the UI canvas in pixels; mouse positions are read in the same pixels.
    /// </summary>
    public float CanvasWidth { get; set; }
    public float CanvasHeight { get; set; }

    public FrameworkElement Root { get; } = new Panel();

    private SpriteBatch _spriteBatch;
    private MouseState _previousMouse;
    private Button _pressed;
    private Button _focused;

    public void Initialize(Game game, DefaultVisualsVersion version)
    {
        _spriteBatch = new SpriteBatch(game.GraphicsDevice);
    }

    public void Update(GameTime gameTime)
    {
        Keyboard.Update();
        foreach (var gamepad in Gamepads)
            gamepad.Update();

        var buttons = VisibleButtons(Root).ToList();
        if (!buttons.Contains(_focused))
            _focused = null;

        Button clicked = null;

        if (ComboPushed(FrameworkElement.TabKeyCombos) || GamePadPushed(Buttons.DPadDown))
            _focused = Step(buttons, 1);
        if (ComboPushed(FrameworkElement.TabReverseKeyCombos) || GamePadPushed(Buttons.DPadUp))
            _focused = Step(buttons, -1);
        if (_focused != null && (FrameworkElement.KeyboardsForUiControl.Any(k => k.KeyPushed(Keys.Enter)) || GamePadPushed(Buttons.A)))
            clicked = _focused;

        // The last button drawn at a point is the one on top there.
        var mouse = Mouse.GetState();
        var hovered = buttons.LastOrDefault(b => b.AbsoluteBounds.Contains(mouse.X, mouse.Y));

        if (mouse.LeftButton == ButtonState.Pressed && _previousMouse.LeftButton == ButtonState.Released)
            _pressed = hovered;
        if (mouse.LeftButton == ButtonState.Released && _previousMouse.LeftButton == ButtonState.Pressed)
        {
            if (hovered != null && hovered == _pressed)
                clicked = hovered;
            _pressed = null;
        }
        _previousMouse = mouse;

        foreach (var button in buttons)
            ((ButtonVisual)button.Visual).ApplyState(button == hovered, button == _focused);

        clicked?.PerformClick();
    }

    public void Draw()
    {
        _spriteBatch.Begin(samplerState: SamplerState.PointClamp);

        foreach (var button in VisibleButtons(Root))
            ((ButtonVisual)button.Visual).Background.Draw(_spriteBatch, button.AbsoluteBounds);

        _spriteBatch.End();
    }

    private static IEnumerable<Button> VisibleButtons(FrameworkElement parent)
    {
        foreach (var child in parent.Children.Where(c => c.IsVisible))
        {
            if (child is Button button)
                yield return button;

            foreach (var inner in VisibleButtons(child))
                yield return inner;
        }
    }

    private static bool ComboPushed(List<KeyCombo> combos)
    {
        return FrameworkElement.KeyboardsForUiControl.Any(k => combos.Any(c => k.KeyPushed(c.PushedKey)));
    }

    private static bool GamePadPushed(Buttons button)
    {
        return FrameworkElement.GamePadsForUiControl.Any(g => g.ButtonPushed(button));
    }

    /// <summary>
    /// The next (1) or previous (-1) button after the focused one, wrapping around; without a
    /// focused button, the first or the last.
    /// </summary>
    private Button Step(List<Button> buttons, int direction)
    {
        if (buttons.Count == 0)
            return null;

        var index = buttons.IndexOf(_focused);
        if (index < 0)
            return direction > 0 ? buttons[0] : buttons[^1];

        return buttons[(index + direction + buttons.Count) % buttons.Count];
    }
}

public class ContentLoader
{
    public ContentManager XnaContentManager { get; set; }
}

public class GumKeyboard
{
    private KeyboardState _previous;
    private KeyboardState _current;

    internal void Update()
    {
        _previous = _current;
        _current = Microsoft.Xna.Framework.Input.Keyboard.GetState();
    }

    public bool KeyPushed(Keys key)
    {
        return _current.IsKeyDown(key) && _previous.IsKeyUp(key);
    }
}

public class GumGamePad
{
    private readonly PlayerIndex _player;
    private GamePadState _previous;
    private GamePadState _current;

    public GumGamePad(PlayerIndex player)
    {
        _player = player;
    }

    internal void Update()
    {
        _previous = _current;
        _current = GamePad.GetState(_player);
    }

    public bool ButtonPushed(Buttons button)
    {
        return _current.IsButtonDown(button) && _previous.IsButtonUp(button);
    }
}
