using Galbemex.Wfm.LanreRix.Core.Clients.Rest;
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Common.ErrorHandling;

/// <summary>
/// The body of an error response: { "error": { "code": … } }.
/// </summary>
public sealed class ErrorResponse
{
    [JsonProperty("error")]
    public WebApiError? Error { get; set; }
}
