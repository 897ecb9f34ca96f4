// Stands in for FFImageLoading.Maui (not served here): the event template's CachedImage is an image whose source is
// a file name or a binding; nothing is drawn or cached here, the source is kept as MAUI's Image keeps it.
using Microsoft.Maui.Controls;

namespace FFImageLoading.Maui;

public class CachedImage : View
{
    public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage));

    public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
}
