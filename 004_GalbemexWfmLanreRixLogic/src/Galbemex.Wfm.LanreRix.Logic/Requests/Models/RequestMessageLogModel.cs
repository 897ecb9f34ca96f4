/*
 * Holds the messages of one request. The constructor rejects a null key or message collection, so
 * both are always set, though the messages may be empty.
 */
using System;
using System.Collections.Generic;

namespace Galbemex.Wfm.LanreRix.Logic.Requests.Models;

/// <summary>
/// The messages written on a request.
/// </summary>
public sealed class RequestMessageLogModel
{
    public RequestMessageLogModel(string requestKey, IEnumerable<RequestMessageLogEntryModel> messages)
    {
        RequestKey = requestKey ?? throw new ArgumentNullException(nameof(requestKey));
        Messages = messages ?? throw new ArgumentNullException(nameof(messages));
    }

    public string RequestKey { get; }
    public IEnumerable<RequestMessageLogEntryModel> Messages { get; }
}
