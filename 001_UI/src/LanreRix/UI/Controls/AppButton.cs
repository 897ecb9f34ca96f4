namespace LanreRix.UI.Controls;

/// <summary>
///     The app's action button (its command and text as a <see cref="Button" />).
/// </summary>
public class AppButton : Button
{
}
