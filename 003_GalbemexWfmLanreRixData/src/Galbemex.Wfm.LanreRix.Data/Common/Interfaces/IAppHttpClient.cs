/*
 * Declares generic GET, POST, DELETE and PUT calls. Each takes base and resource URLs, optional
 * options and a cancellation token, and returns a LanguageExt Result holding either a possibly
 * null T or an exception.
 */
using LanguageExt.Common;

namespace Galbemex.Wfm.LanreRix.Data.Common.Interfaces;

public interface IAppHttpClient
{
    Task<Result<T?>> GetAsync<T>(string baseUrl, string resourceUrl, IHttpClientOptions? options, CancellationToken cancellationToken);
    Task<Result<T?>> PostAsync<T>(string baseUrl, string resourceUrl, IHttpClientOptions? options, CancellationToken cancellationToken);
    Task<Result<T?>> DeleteAsync<T>(string baseUrl, string resourceUrl, IHttpClientOptions? options, CancellationToken cancellationToken);
    Task<Result<T?>> PutAsync<T>(string baseUrl, string resourceUrl, IHttpClientOptions? options, CancellationToken cancellationToken);
}
