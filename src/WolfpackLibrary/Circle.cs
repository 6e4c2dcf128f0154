namespace WolfpackLibrary;

/// <summary>
/// A circle in screen pixels, used for hit tests.
/// </summary>
public readonly struct Circle
{
    public readonly int X;
    public readonly int Y;
    public readonly int Radius;

    public Circle(int x, int y, int radius)
    {
        X = x;
        Y = y;
        Radius = radius;
    }

    /// <summary>
    /// True when the two circles overlap.
    /// </summary>
    public bool Intersects(Circle other)
    {
        var dx = X - other.X;
        var dy = Y - other.Y;
        var radii = Radius + other.Radius;

        return dx * dx + dy * dy < radii * radii;
    }
}
