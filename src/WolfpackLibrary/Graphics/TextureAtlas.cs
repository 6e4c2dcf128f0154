using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace WolfpackLibrary.Graphics;

/// <summary>
/// Named regions of one texture, read from an XML file in the content folder:
/// <code>
/// &lt;TextureAtlas texture="images/name"&gt;
///   &lt;Region name="mousecross" x="0" y="0" width="15" height="15" /&gt;
/// &lt;/TextureAtlas&gt;
/// </code>
/// The texture attribute is the content asset name of the texture.
/// </summary>
public class TextureAtlas
{
    private readonly Dictionary<string, TextureRegion> _regions = new();

    public static TextureAtlas FromFile(ContentManager content, string xmlPath)
    {
        using var stream = TitleContainer.OpenStream(Path.Combine(content.RootDirectory, xmlPath));
        var root = XDocument.Load(stream).Root;

        var texture = content.Load<Texture2D>((string)root.Attribute("texture"));
        var atlas = new TextureAtlas();

        foreach (var region in root.Elements("Region"))
        {
            var bounds = new Rectangle((int)region.Attribute("x"), (int)region.Attribute("y"), (int)region.Attribute("width"), (int)region.Attribute("height"));
            atlas._regions.Add((string)region.Attribute("name"), new TextureRegion(texture, bounds));
        }

        return atlas;
    }

    public Sprite CreateSprite(string regionName)
    {
        return new Sprite(_regions[regionName]);
    }
}
