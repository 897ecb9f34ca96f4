using LanreRix.UI.Windows;

namespace LanreRix.Services.Notification;

/// <summary>
///     Tells the user something through the app's alert.
/// </summary>
public sealed class NotificationService : INotificationService
{
    public void Show(string title, string message) => AppDialogs.Alert(title, message, LanreRix.Resources.AppLocalization.Command_Confirm);
}
