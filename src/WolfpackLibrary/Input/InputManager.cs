namespace WolfpackLibrary.Input;

/// <summary>
/// Keyboard and mouse state, refreshed by Core once per frame.
/// </summary>
public class InputManager
{
    public KeyboardInfo Keyboard { get; } = new KeyboardInfo();
    public MouseInfo Mouse { get; } = new MouseInfo();

    public void Update()
    {
        Keyboard.Update();
        Mouse.Update();
    }
}
