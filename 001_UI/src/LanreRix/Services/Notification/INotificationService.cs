/*
 * Contract for showing a notification with a title and a message.
 */
namespace LanreRix.Services.Notification;

public interface INotificationService
{
    void Show(string title, string message);
}
