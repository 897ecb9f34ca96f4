/*
 * Runs OAuth device authorization against a server given on each call. One method asks for device
 * code instructions, another posts the device code to the token endpoint, and a third trades a
 * refresh token for new tokens. Both token requests attach device metadata, created anew by the
 * factory each time, as query parameters, and neither can be cancelled.
 */
using System.Threading;
using System.Threading.Tasks;

using LanguageExt.Common;

using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Common.Interfaces;
using Galbemex.Wfm.LanreRix.Data.Common.Models;
using Galbemex.Wfm.LanreRix.Data.Resources.Activation.Models;
using Galbemex.Wfm.LanreRix.Core.Clients.Rest.Helpers;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Activation.DataServices;

public sealed class ActivationDataService : IActivationDataService
{
	private readonly IDeviceMetadataFactory _DeviceMetadataFactory;
	private readonly IOauthHttpClient _RestClient;

	/// <summary>
	/// The factory is checked first, so if both arguments are null the exception names
	/// deviceMetadataFactory.
	/// </summary>
	public ActivationDataService(IOauthHttpClient restClient, IDeviceMetadataFactory deviceMetadataFactory)
	{
		_DeviceMetadataFactory = deviceMetadataFactory ?? throw new  System.ArgumentNullException(nameof(deviceMetadataFactory));
		_RestClient = restClient ?? throw new System.ArgumentNullException(nameof(restClient));
	}

	public Task<Result<DeviceCodeInstructions>> GetDeviceCodeInstructionsAsync(string baseUrl, string clientId, string scope, string routingId, CancellationToken cancellationToken)
	{
		var data = new StartDeviceCodeParams(clientId, scope);
		// No query parameters are sent on this request; routingId is passed through to the client
		// unchanged.
		return _RestClient.PostAsync<DeviceCodeInstructions>(baseUrl, "api/v1/oauth2/device/code", data, null, routingId, cancellationToken);
	}

	/// <summary>
	/// The caller supplies grantType, and CancellationToken.None is used, so this post cannot be
	/// cancelled.
	/// </summary>
	public Task<Result<DeviceCodeToken>> GetAccessTokensIsGrantedAsync(string baseUrl, string deviceCode, string grantType, string routingId, string clientId)
	{
		var data = new AccessGrantParams(clientId, grantType, deviceCode);
		// Device metadata is created anew for each call and flattened into a dictionary that is
		// passed as the query parameters.
		var queryParams = RestHelper.ConvertObjectToDictionary(_DeviceMetadataFactory.Create());

        return _RestClient.PostAsync<DeviceCodeToken>(baseUrl, "api/v1/oauth2/token", data, queryParams, routingId, CancellationToken.None);
	}

	public Task<Result<DeviceCodeToken>> GetAccessTokenAsync(string baseUrl, string refreshToken, string clientId, string routingId)
	{
		// The grant type is fixed to refresh_token here, unlike the device-code method, where the
		// caller supplies it.
		var data = new RefreshTokenGrantParams("refresh_token", refreshToken, clientId);
		var queryParams = RestHelper.ConvertObjectToDictionary(_DeviceMetadataFactory.Create());

        return _RestClient.PostAsync<DeviceCodeToken>(baseUrl, "api/v1/oauth2/token", data, queryParams, routingId, CancellationToken.None);
	}
}
