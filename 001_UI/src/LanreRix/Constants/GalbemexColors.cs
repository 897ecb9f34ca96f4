/*
 * Named app colors parsed from hex strings. Because each getter is expression-bodied, it builds a
 * new Color on every read rather than caching one instance.
 */
using Microsoft.Maui.Graphics;

namespace LanreRix.Constants;

public static class GalbemexColors
{
    /// <summary>
    /// Every hex value here has six digits, RGB with no alpha, so FromArgb treats it as fully
    /// opaque.
    /// </summary>
    public static Color GalbemexWarmGray => Color.FromArgb("#737373");
    public static Color GalbemexWarmGrayTwo => Color.FromArgb("#A0A0A0");

    public static Color HeaderBlue     => Color.FromArgb("#006199");
    public static Color Blue           => Color.FromArgb("#007ACA");
    public static Color BluePressed    => Color.FromArgb("#CCEBFF");
    public static Color GalbemexOceanBlue => Color.FromArgb("#0079BF");

    public static Color SilverButton     => Color.FromArgb("#F0F0F0");
    public static Color ButtonGreen      => Color.FromArgb("#4D8400");
    public static Color ButtonDisabledForeColor => Color.FromArgb("#E0E0E0");

    public static Color GalbemexYellow      => Color.FromArgb("#EDB45F");
    public static Color GalbemexPurple      => Color.FromArgb("#8A80BD");
    public static Color Red              => Color.FromArgb("#c72828");

    public static Color DefaultTextColor => Color.FromArgb("#282828");

    /// <summary>
    /// Black and White delegate to the MAUI Colors constants instead of parsing hex.
    /// </summary>
    public static Color Black => Colors.Black;
    public static Color White => Colors.White;
}
