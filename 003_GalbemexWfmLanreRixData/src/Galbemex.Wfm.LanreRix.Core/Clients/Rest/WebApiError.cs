namespace Galbemex.Wfm.LanreRix.Core.Clients.Rest;

/// <summary>
/// The error the web API describes in the body of a 4xx response.
/// </summary>
public sealed class WebApiError
{
    public string? Code { get; set; }
}
