// Stand-in for part of the Gum UI library (not served here): the look of a button. Written from
// the game's calls: a textured background, its normal colour and the hover and focus states.

using System;
using Gum.Managers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Gum.Forms.DefaultVisuals.V3;

public class ButtonVisual
{
    public ButtonBackground Background { get; } = new ButtonBackground();

    /// <summary>
    /// The background colour when no state applies.
    /// </summary>
    public Color BackgroundColor { get; set; } = Color.White;

    public ButtonStates States { get; } = new ButtonStates();

    /// <summary>
    /// Resets the background colour, then applies the hover state, or else the focus state.
    /// </summary>
    internal void ApplyState(bool highlighted, bool focused)
    {
        Background.Color = BackgroundColor;

        if (highlighted)
            States.Highlighted.Apply?.Invoke();
        else if (focused)
            States.Focused.Apply?.Invoke();
    }
}

public class ButtonBackground
{
    public Texture2D Texture { get; set; }
    public TextureAddress TextureAddress { get; set; }
    public int TextureTop { get; set; }
    public int TextureLeft { get; set; }
    public int TextureWidth { get; set; }
    public int TextureHeight { get; set; }
    public Color Color { get; set; } = Color.White;

    /// <summary>
    /// Paints the texture, or its custom rectangle, over the bounds, tinted by Color.
    /// </summary>
    internal void Draw(SpriteBatch spriteBatch, Rectangle bounds)
    {
        if (Texture == null)
            return;

        Rectangle? source = null;
        if (TextureAddress == TextureAddress.Custom)
            source = new Rectangle(TextureLeft, TextureTop, TextureWidth, TextureHeight);

        spriteBatch.Draw(Texture, bounds, source, Color);
    }
}

public class ButtonStates
{
    public VisualState Focused { get; } = new VisualState();
    public VisualState Highlighted { get; } = new VisualState();
}

/// <summary>
/// What a state changes on the visual; Clear() leaves it changing nothing.
/// </summary>
public class VisualState
{
    public Action Apply { get; set; }

    public void Clear()
    {
        Apply = null;
    }
}
