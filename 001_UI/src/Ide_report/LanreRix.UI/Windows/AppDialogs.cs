using Microsoft.Maui.Controls;

namespace LanreRix.UI.Windows
{
    /// <summary>
    ///     The app's alerts and prompts, shown on the current page.
    /// </summary>
    public static class AppDialogs
    {
        public static async void Alert(string message, string title, string confirmText)
        {
            if (Application.Current?.MainPage is { } page)
            {
                await page.DisplayAlert(title, message, confirmText);
            }
        }
    }
}
