/*
 * Tracks the mouse over the last two Update calls. Position and button state come from the newest
 * one, and a button counts as just pressed only in the frame where it went from released to
 * pressed.
 */
using Microsoft.Xna.Framework.Input;

namespace WolfpackLibrary.Input;

public enum MouseButton
{
    Left,
    Middle,
    Right
}

/// <summary>
/// Compares this frame's mouse state with the last frame's.
/// </summary>
public class MouseInfo
{
    private MouseState _previousState;
    private MouseState _currentState;

    public int X => _currentState.X;
    public int Y => _currentState.Y;

    public void Update()
    {
        _previousState = _currentState;
        _currentState = Mouse.GetState();
    }

    /// <summary>
    /// Moves the mouse pointer to a position in the window.
    /// </summary>
    public void SetPosition(int x, int y)
    {
        Mouse.SetPosition(x, y);
    }

    public bool IsButtonDown(MouseButton button)
    {
        return StateOf(_currentState, button) == ButtonState.Pressed;
    }

    public bool IsButtonUp(MouseButton button)
    {
        return StateOf(_currentState, button) == ButtonState.Released;
    }

    public bool WasButtonJustPressed(MouseButton button)
    {
        // Also checks the previous frame, so holding the button down gives true in one frame only.
        return IsButtonDown(button) && StateOf(_previousState, button) == ButtonState.Released;
    }

    private static ButtonState StateOf(MouseState state, MouseButton button)
    {
        // Any value other than Middle or Right reads the left button, including values outside the
        // enum.
        return button switch
        {
            MouseButton.Middle => state.MiddleButton,
            MouseButton.Right => state.RightButton,
            _ => state.LeftButton
        };
    }
}
