/*
 * Holds the keyboard states from the last two Update calls, so a key reads as just pressed or just
 * released only in the frame where it changed.
 */
using Microsoft.Xna.Framework.Input;

namespace WolfpackLibrary.Input;

/// <summary>
/// Compares this frame's keyboard state with the last frame's.
/// </summary>
public class KeyboardInfo
{
    private KeyboardState _previousState;
    private KeyboardState _currentState;

    public void Update()
    {
        // Shift before reading, or both states would match.
        _previousState = _currentState;
        _currentState = Keyboard.GetState();
    }

    public bool WasKeyJustPressed(Keys key)
    {
        return _currentState.IsKeyDown(key) && _previousState.IsKeyUp(key);
    }

    public bool WasKeyJustReleased(Keys key)
    {
        return _currentState.IsKeyUp(key) && _previousState.IsKeyDown(key);
    }
}
