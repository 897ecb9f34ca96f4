/*
 * Asynchronous PIN code lifecycle operations that each report their outcome as a bool; three of
 * them take canBeClosedIfAllowed.
 */
using System.Threading.Tasks;

namespace Galbemex.Wfm.LanreRix.Logic.Services.PinCode;

public interface IAuthenticationService
{
    Task<bool> CreateAsync(bool canBeClosedIfAllowed);
    Task<bool> VerifyAsync(bool canBeClosedIfAllowed);
    Task<bool> ChangePinCodeAsync();
    Task<bool> RemoveAsync(bool canBeClosedIfAllowed);
    Task<bool> EnsureRequiredPinCodeIsCreatedAsync();
}
