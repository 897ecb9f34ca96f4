/*
 * Holds the message log that RequestsDataService.GetRequestMessageLog returns: the request's key
 * plus its log entries. Each entry has a timestamp, signature, message text and entry type, and
 * there is no logic in either class.
 */
using System;
using System.Collections.Generic;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Requests.Entities.V1;

public class RequestMessageLogEntity
{
    public string RequestKey
    {
        get;
        set;
    }

    /// <summary>
    /// This has no initializer, so it is null until it is assigned.
    /// </summary>
    public List<RequestMessageLogEntryEntity> Messages
    {
        get;
        set;
    }
}

public class RequestMessageLogEntryEntity
{
    public DateTime TimeStamp
    {
        get;
        set;
    }

    public string Signature
    {
        get;
        set;
    }

    public string Message
    {
        get;
        set;
    }

    public string EntryType
    {
        get;
        set;
    }
}
