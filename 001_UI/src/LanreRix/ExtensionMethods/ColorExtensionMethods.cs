/*
 * Adds helpers for MAUI Color that scale the red, green and blue channels to darken or lighten a
 * color, and convert it to System.Drawing.Color.
 */
using System;
using Microsoft.Maui.Graphics;

namespace LanreRix.ExtensionMethods;

public static class ColorExtensionMethods
{
    public static Color Darken(this Color color, double factor)
    {
        var clampedFactor = (float)factor;
        // The factor is clamped to 0..1, so each channel can only shrink: 0 gives black, 1 leaves
        // the color unchanged, and 0.5 turns a red of 0.8 into 0.4, with alpha kept.
        clampedFactor = Math.Clamp(clampedFactor, 0, 1);

        return new Color(
            color.Red * clampedFactor,
            color.Green * clampedFactor,
            color.Blue * clampedFactor,
            color.Alpha);
    }

    public static System.Drawing.Color ToSystemColor(this Color color)
    {
        // Each 0..1 channel is scaled to 0..255, and the int cast truncates, so 0.5 becomes 127,
        // not 128.
        var alpha = (int)(color.Alpha * 255);
        var red = (int)(color.Red * 255);
        var green = (int)(color.Green * 255);
        var blue = (int)(color.Blue * 255);

        return System.Drawing.Color.FromArgb(alpha, red, green, blue);
    }

    public static Color Lighten(this Color color, double factor)
    {
        if (factor < 0)
        {
            // Invalid factor
            return color;
        }

        // Each channel is multiplied by 1 plus the factor.
        var red = ((1 + factor) * color.Red);
        var green = ((1 + factor) * color.Green);
        var blue = ((1 + factor) * color.Blue);

        return Color.FromRgb(Math.Min(red, 255), Math.Min(green, 255), Math.Min(blue, 255));
    }
}
