// Stand-in for CommunityToolkit.Maui's ColorConversionExtensions: the colour with one channel replaced.
namespace CommunityToolkit.Maui.Core.Extensions;

public static class ColorConversionExtensions
{
    /// <summary>The colour with its red channel set to <paramref name="newR"/> (0 to 1).</summary>
    public static Color WithRed(this Color baseColor, double newR)
    {
        ArgumentNullException.ThrowIfNull(baseColor);
        return Color.FromRgba(Channel(newR, nameof(newR)), baseColor.Green, baseColor.Blue, baseColor.Alpha);
    }

    /// <summary>The colour with its green channel set to <paramref name="newG"/> (0 to 1).</summary>
    public static Color WithGreen(this Color baseColor, double newG)
    {
        ArgumentNullException.ThrowIfNull(baseColor);
        return Color.FromRgba(baseColor.Red, Channel(newG, nameof(newG)), baseColor.Blue, baseColor.Alpha);
    }

    /// <summary>The colour with its blue channel set to <paramref name="newB"/> (0 to 1).</summary>
    public static Color WithBlue(this Color baseColor, double newB)
    {
        ArgumentNullException.ThrowIfNull(baseColor);
        return Color.FromRgba(baseColor.Red, baseColor.Green, Channel(newB, nameof(newB)), baseColor.Alpha);
    }

    private static double Channel(double value, string name)
    {
        if (value < 0 || value > 1)
        {
            throw new ArgumentOutOfRangeException(name, value, "A colour channel lies between 0 and 1.");
        }
        return value;
    }
}
