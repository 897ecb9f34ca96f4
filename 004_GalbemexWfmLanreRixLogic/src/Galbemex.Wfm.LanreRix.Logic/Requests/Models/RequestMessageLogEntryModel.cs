using System;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Requests.Models;

/// <summary>
/// A message written on a request, by the employee or by its processor.
/// </summary>
public sealed class RequestMessageLogEntryModel
{
    /// <summary>
    /// No argument is checked, so signature and message pass through as null when the entity holds
    /// null.
    /// </summary>
    public RequestMessageLogEntryModel(DateTime timeStamp, string signature, string message, RequestMessageLogEntryType entryType)
    {
        TimeStamp = timeStamp;
        Signature = signature;
        Message = message;
        EntryType = entryType;
    }

    public DateTime TimeStamp { get; }
    public string Signature { get; }
    public string Message { get; }
    public RequestMessageLogEntryType EntryType { get; }
}
