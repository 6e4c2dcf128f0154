using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WolfpackLibrary.Graphics;

/// <summary>
/// Draws one texture region at its own size.
/// </summary>
public class Sprite
{
    public TextureRegion Region { get; }
    public int Width => Region.SourceRectangle.Width;
    public int Height => Region.SourceRectangle.Height;

    public Sprite(TextureRegion region)
    {
        Region = region;
    }

    public void Draw(SpriteBatch spriteBatch, Vector2 position)
    {
        Draw(spriteBatch, position, Color.White);
    }

    /// <summary>
    /// The colour tints the region; a colour with alpha below one fades it.
    /// </summary>
    public void Draw(SpriteBatch spriteBatch, Vector2 position, Color color)
    {
        spriteBatch.Draw(Region.Texture, position, Region.SourceRectangle, color);
    }
}
