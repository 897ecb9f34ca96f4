/*
 * Unwraps LanguageExt Result values for REST services. Success is mapped through a function, REST
 * request failures become a fallback value, and other exception types are rethrown.
 */
using System;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Core.Clients.Rest.Exceptions;

namespace Galbemex.Wfm.LanreRix.Logic.Common
{
    /// <summary>
    /// Base class for REST services.
    /// </summary>
    public class RestServiceBase
    {
        /// <summary>
        /// Uses an identity mapping. The fallback defaults to default of TResult, which is null for
        /// reference types.
        /// </summary>
        protected TResult HandleResult<TResult>(Result<TResult> result, TResult fallbackValue = default!)
            => HandleResult(result, value => value, fallbackValue);

        protected TModel HandleResult<TResult, TModel>(
            Result<TResult> result,
            Func<TResult, TModel> modelConstructionFunc,
            TModel fallbackValue = default!)
        {
            return result.Match(
               modelConstructionFunc,
               exception =>
               {
                   // Only RestRequestException is turned into the fallback. Every other exception
                   // type propagates to the caller.
                   if (exception is RestRequestException)
                   {
                       return fallbackValue;
                   }
                   throw exception;
               });
        }
    }
}
