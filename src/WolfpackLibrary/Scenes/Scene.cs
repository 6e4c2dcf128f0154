using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace WolfpackLibrary.Scenes;

/// <summary>
/// One screen of the game. Each scene has its own content manager, whose assets are unloaded when
/// the scene ends.
/// </summary>
public abstract class Scene : IDisposable
{
    protected ContentManager Content { get; }

    /// <summary>
    /// The scene's view of Core.ExitOnEscape.
    /// </summary>
    public bool ExitOnEscape
    {
        get => Core.ExitOnEscape;
        set => Core.ExitOnEscape = value;
    }

    protected Scene()
    {
        Content = new ContentManager(Core.Content.ServiceProvider, Core.Content.RootDirectory);
    }

    /// <summary>
    /// Loads the scene's content, so a scene can use it right after base.Initialize().
    /// </summary>
    public virtual void Initialize()
    {
        LoadContent();
    }

    public virtual void LoadContent() { }

    public virtual void Update(GameTime gameTime) { }

    public virtual void Draw(GameTime gameTime) { }

    public void Dispose()
    {
        Content.Unload();
        Content.Dispose();
    }
}
