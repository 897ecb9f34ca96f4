/*
 * Covers device activation through three calls. The first fetches device code instructions for a
 * client and scope. The second asks, with a device code and grant type, for granted tokens. The
 * third obtains an access token from a refresh token. Only the first accepts a cancellation token.
 */
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Models;
using Galbemex.Wfm.LanreRix.Data.Resources.Activation.Models;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Activation.DataServices;

public interface IActivationDataService
{
    Task<Result<DeviceCodeInstructions?>> GetDeviceCodeInstructionsAsync(string baseUrl, string clientId, string scope, string routingId, CancellationToken cancellationToken);
    Task<Result<DeviceCodeToken?>> GetAccessTokensIsGrantedAsync(string baseUrl, string deviceCode, string grantType, string routingId, string clientId);
    Task<Result<DeviceCodeToken?>> GetAccessTokenAsync(string baseUrl, string refreshToken, string clientId, string routingId);
}
