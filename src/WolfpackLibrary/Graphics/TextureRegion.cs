using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WolfpackLibrary.Graphics;

/// <summary>
/// A named rectangle of an atlas texture.
/// </summary>
public class TextureRegion
{
    public Texture2D Texture { get; }
    public Rectangle SourceRectangle { get; }

    public TextureRegion(Texture2D texture, Rectangle sourceRectangle)
    {
        Texture = texture;
        SourceRectangle = sourceRectangle;
    }
}
