using System;

namespace WolfpackLibrary;

public static class Utils
{
    /// <summary>
    /// Turns a screen heading (0 up, 90 right, 180 down, 270 left) into the radian angle whose
    /// cosine and sine give that direction in screen space, where y grows downward.
    /// </summary>
    public static float ConvertScreenDegreeToRadian(float degree)
    {
        return (degree - 90.0f) * MathF.PI / 180.0f;
    }
}
