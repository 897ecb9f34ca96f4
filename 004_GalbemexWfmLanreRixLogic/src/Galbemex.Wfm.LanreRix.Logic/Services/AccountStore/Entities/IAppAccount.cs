/*
 * Read-only view of a stored account: its identity, access token, on-premise URL, company details
 * and company-level security policy flags.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.AccountStore.Entities;

public interface IAppAccount
{
    string Guid { get; }
    string AccessToken { get; }
    string OnPremiseUrl { get; }
    string? RoutingId { get; }
    string CompanyName { get; }
    string Description { get; }
    /// <summary>
    /// The biometric flags are nullable, so callers must handle an unset value.
    /// </summary>
    bool? CompanyAllowsFingerprint { get; }
    bool? CompanyAllowsFaceRecognition { get; }
    bool CompanyRequiresPinCode { get; }
}
