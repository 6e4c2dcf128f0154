using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using WolfpackLibrary;
using WolfpackLibrary.Graphics;
using WolfpackLibrary.Scenes;
using Xunit;

namespace Peldalor.Tests;

/// <summary>
/// Runs the real Game1 on a thread of its own, as Program runs it (one game a process: see
/// OwnProcess). The test looks at the game on the game's thread, after a frame is drawn.
/// </summary>
public sealed class GameRun : GameWindow, IDisposable
{
    private readonly ConcurrentQueue<Action> _work = new();
    private readonly ManualResetEventSlim _ended = new();
    private Game1 _game;
    private Exception _failure;

    public GameRun() : base(Environment.ProcessId)
    {
        new Thread(() =>
        {
            try
            {
                using var game = new Game1();
                game.Components.Add(new Hook(game, _work));
                _game = game;
                game.Run();
            }
            catch (Exception e)
            {
                _failure = e;
            }
            _ended.Set();
        }).Start();

        WaitFor(() => _game != null && Scene != null);
    }

    public Game1 Game => _game;

    public Scene Scene => On(() => (Scene)Get(_game, "_activeScene"));

    /// <summary>Runs the function on the game thread after the next frame is drawn.</summary>
    public T On<T>(Func<T> function)
    {
        var result = default(T);
        Exception error = null;
        if (!Frame(() =>
        {
            try { result = function(); }
            catch (Exception e) { error = e; }
        }))
            throw new TimeoutException("the game ran no frame: " + _failure);
        if (error != null)
            throw new Exception("on the game thread", error);
        return result;
    }

    public void On(Action action) => On(() => { action(); return 0; });

    /// <summary>Runs the action after the next frame is drawn; false when the game ended first.</summary>
    private bool Frame(Action action)
    {
        var done = new ManualResetEventSlim();
        _work.Enqueue(() =>
        {
            action();
            done.Set();
        });
        WaitHandle.WaitAny(new[] { done.WaitHandle, _ended.WaitHandle }, 10000);
        return done.IsSet;
    }

    /// <summary>Waits three frames, so the game has polled the input in at least one of them.</summary>
    protected override void Hold()
    {
        for (var frame = 0; frame < 3; frame++)
            Frame(() => { });
    }

    public void WaitFor(Func<bool> condition)
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.ElapsedMilliseconds < 5000, "the game never got there");
            Thread.Sleep(20);
        }
    }

    /// <summary>Waits until Run has returned, as it does before Program exits with code 0.</summary>
    public void WaitForEnd()
    {
        Assert.True(_ended.Wait(5000), "the game is still running");
        Assert.Null(_failure);
    }

    public bool HasEnded => _ended.IsSet;

    /// <summary>The back buffer as drawn in the last frame (800x600).</summary>
    public Color[] Screen() => On(() =>
    {
        var pixels = new Color[800 * 600];
        Core.GraphicsDevice.GetBackBufferData(pixels);
        return pixels;
    });

    public static Color Pixel(Color[] screen, int x, int y) => screen[y * 800 + x];

    /// <summary>The flat placeholder colour of a sprite's atlas region.</summary>
    public Color ColourOf(Sprite sprite) => On(() =>
    {
        var pixel = new Color[1];
        var source = sprite.Region.SourceRectangle;
        sprite.Region.Texture.GetData(0, new Rectangle(source.X, source.Y, 1, 1), pixel, 0, 1);
        return pixel[0];
    });

    /// <summary>Reads a field of the game's own objects, private ones too.</summary>
    public static object Get(object owner, string name)
    {
        for (var type = owner.GetType(); type != null; type = type.BaseType)
        {
            var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (field != null)
                return field.GetValue(owner);
        }
        throw new MissingFieldException(owner.GetType().Name, name);
    }

    public void Dispose()
    {
        if (!_ended.IsSet)
            _work.Enqueue(() => _game.Exit());
        _ended.Wait(10000);
    }

    /// <summary>Drawn after the scene, so the back buffer holds the whole frame.</summary>
    private sealed class Hook : DrawableGameComponent
    {
        private readonly ConcurrentQueue<Action> _work;

        public Hook(Game game, ConcurrentQueue<Action> work) : base(game)
        {
            _work = work;
        }

        public override void Draw(GameTime gameTime)
        {
            // Only the work queued before this frame, so that each call sees a frame of its own.
            for (var count = _work.Count; count > 0 && _work.TryDequeue(out var action); count--)
                action();
        }
    }
}
