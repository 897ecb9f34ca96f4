namespace LanreRix.Services.Settings;

/// <summary>
///     Whether the app runs on the demo employer or on a real employer's account.
/// </summary>
public interface IAccountServiceFactory
{
    bool IsDemoAccountSelected { get; }
}
