using System;
using System.Globalization;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Windows
{
    /// <summary>
    ///     The app's alerts and prompts, shown on the current page.
    /// </summary>
    public static class AppDialogs
    {
        /// <summary>
        /// async void, so the caller cannot await the alert, and an exception from it does not come
        /// back to the caller.
        /// </summary>
        public static async void Alert(string message, string title, string confirmText)
        {
            await DisplayAlert(title, message, confirmText);
        }

        public static Task DisplayAlert(string title, string message, string cancel)
            => Application.Current?.MainPage is { } page ? page.DisplayAlert(title, message, cancel) : Task.CompletedTask;

        /// <summary>
        ///     Asks a yes/no question; true when the accept button is pressed.
        /// </summary>
        public static Task<bool> DisplayAlert(string title, string message, string cancel, string accept)
            => Application.Current?.MainPage is { } page ? page.DisplayAlert(title, message, accept, cancel) : Task.FromResult(false);

        /// <summary>
        ///     Asks for a date, starting at the given one; the action gets the date picked within the bounds, nothing
        ///     happens when the prompt is cancelled.
        /// </summary>
        public static async void DatePrompt(DateTime? startDate, Action<DateTime> datePickedAction, DateTime? minimumDate = null, DateTime? maximumDate = null)
        {
            // Shown as the current culture's short date and parsed back with the same culture. A
            // cancelled prompt yields null, TryParse fails and the action is not called.
            var text = await Prompt(startDate?.ToString("d", CultureInfo.CurrentCulture));
            // Both bounds are inclusive and compare dates only, so a time of day on either side is
            // ignored.
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out var date)
                && (minimumDate == null || date.Date >= minimumDate.Value.Date)
                && (maximumDate == null || date.Date <= maximumDate.Value.Date))
            {
                datePickedAction(date.Date);
            }
        }

        /// <summary>
        ///     Asks for a time of day, starting at the given one; the action gets the time picked, nothing happens when
        ///     the prompt is cancelled.
        /// </summary>
        public static async void TimePrompt(TimeSpan? startTime, Action<TimeSpan> timePickedAction)
        {
            // Shown as two-digit hours and minutes, e.g. 9.5 hours becomes 09:30.
            var text = await Prompt(startTime?.ToString(@"hh\:mm", CultureInfo.InvariantCulture));
            // Only times within one day pass. A negative value or one of a full day or more, such
            // as 1.00:00, is dropped.
            if (TimeSpan.TryParse(text, CultureInfo.InvariantCulture, out var time) && time >= TimeSpan.Zero && time < TimeSpan.FromDays(1))
            {
                timePickedAction(time);
            }
        }

        /// <summary>
        /// With no main page this returns null, which the callers treat like a cancelled prompt.
        /// </summary>
        private static Task<string> Prompt(string initialValue)
            => Application.Current?.MainPage is { } page
                ? page.DisplayPromptAsync(string.Empty, string.Empty, initialValue: initialValue ?? string.Empty)
                : Task.FromResult<string>(null);
    }
}
