/*
 * Answers whether the demo account is selected by passing the question to the demo account
 * service; it creates no service itself.
 */
namespace LanreRix.Services.Settings;

public sealed class AccountServiceFactory : IAccountServiceFactory
{
    private readonly IDemoAccountService _DemoAccountService;

    public AccountServiceFactory(IDemoAccountService demoAccountService)
    {
        _DemoAccountService = demoAccountService ?? throw new ArgumentNullException(nameof(demoAccountService));
    }

    public bool IsDemoAccountSelected => _DemoAccountService.IsDemoAccountSelected;
}
