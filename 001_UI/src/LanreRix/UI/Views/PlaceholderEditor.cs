/*
 * An Editor with three bindable properties: a placeholder text, the colour to draw it in, and a
 * minimum text length.
 */
using Microsoft.Maui.Graphics;

namespace LanreRix.UI.Views;

/// <summary>
///     An editor with a placeholder text in its own colour and the minimum length its text should have.
/// </summary>
public sealed class PlaceholderEditor : Editor
{
    /// <summary>
    /// Defaults to an empty string.
    /// </summary>
    public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(
        nameof(Placeholder), typeof(string), typeof(PlaceholderEditor), string.Empty);

    /// <summary>
    /// No default value is given, so the colour stays null until it is bound or set.
    /// </summary>
    public static readonly BindableProperty PlaceholderColorProperty = BindableProperty.Create(
        nameof(PlaceholderColor), typeof(Color), typeof(PlaceholderEditor));

    /// <summary>
    /// Defaults to 0, the least a text length can be.
    /// </summary>
    public static readonly BindableProperty MinLengthProperty = BindableProperty.Create(
        nameof(MinLength), typeof(int), typeof(PlaceholderEditor), 0);

    public string Placeholder
    {
        get => (string)GetValue(PlaceholderProperty);
        set => SetValue(PlaceholderProperty, value);
    }

    public Color PlaceholderColor
    {
        get => (Color)GetValue(PlaceholderColorProperty);
        set => SetValue(PlaceholderColorProperty, value);
    }

    public int MinLength
    {
        get => (int)GetValue(MinLengthProperty);
        set => SetValue(MinLengthProperty, value);
    }
}
