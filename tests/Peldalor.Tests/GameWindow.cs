using System;
using System.Diagnostics;
using System.Threading;

namespace Peldalor.Tests;

/// <summary>
/// The game's window in the X display of the test command, given input as a user gives it,
/// through xdotool. Each press is held over several frames, as the game polls input once a frame.
/// </summary>
public class GameWindow
{
    private readonly int _process;
    private string _window;

    /// <param name="process">The game's process; its window is looked up at the first input.</param>
    public GameWindow(int process)
    {
        _process = process;
    }

    private string Window
    {
        get
        {
            var clock = Stopwatch.StartNew();
            while (_window == null && (_window = Xdo($"search --all --pid {_process} --name \"Peldalor - the Game\"")) == "")
            {
                _window = null;
                if (clock.ElapsedMilliseconds > 15000)
                    throw new TimeoutException("no game window");
                Thread.Sleep(50);
            }
            return _window;
        }
    }

    public void MouseMove(int x, int y) => Xdo($"mousemove --window {Window} {x} {y}");

    public void Click(int x, int y)
    {
        MouseDown(x, y);
        MouseUp();
        Hold();
    }

    public void MouseDown(int x, int y)
    {
        Xdo($"mousemove --window {Window} {x} {y} mousedown 1");
        Hold();
    }

    public void MouseUp() => Xdo("mouseup 1");

    public void Key(string key)
    {
        Xdo($"windowfocus --sync {Window} keydown {key}");
        Hold();
        Xdo($"keyup {key}");
        Hold();
    }

    /// <summary>Waits long enough for the game to poll the input at least once.</summary>
    protected virtual void Hold() => Thread.Sleep(250);

    private static string Xdo(string arguments)
    {
        using var process = Process.Start(new ProcessStartInfo("xdotool", arguments) { RedirectStandardOutput = true });
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output.Trim().Split('\n')[0];
    }
}
