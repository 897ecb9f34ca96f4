namespace LanreRix.Services.Settings;

/// <summary>
///     The accounts of real employers (activated against their web API), as opposed to the demo employer.
/// </summary>
public interface IRestAccountService
{
    bool HasAccount { get; }
}
