// Stand-in for part of the Gum UI library (not served here): the enums and namespaces that the
// game names. Written from the game's calls, with only the values it uses.

namespace Gum.Forms
{
    public enum DefaultVisualsVersion
    {
        V3
    }
}

namespace Gum.DataTypes
{
    /// <summary>
    /// How a width or height is read; Absolute means pixels.
    /// </summary>
    public enum DimensionUnitType
    {
        Absolute
    }
}

namespace Gum.Wireframe
{
    public enum Dock
    {
        Fill
    }
}

namespace Gum.Managers
{
    /// <summary>
    /// Which part of a texture a background shows: all of it, or the rectangle given by its
    /// TextureLeft, TextureTop, TextureWidth and TextureHeight.
    /// </summary>
    public enum TextureAddress
    {
        EntireTexture,
        Custom
    }
}

// The game imports this namespace but uses nothing from it.
namespace Gum.Mvvm
{
}
