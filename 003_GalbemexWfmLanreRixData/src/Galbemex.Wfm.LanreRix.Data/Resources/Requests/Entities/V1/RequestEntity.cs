/*
 * Holds one request as returned in the list from RequestsDataService.GetRequests. It is a plain
 * property bag: it has no logic, no defaults and no validation, so string members stay null until
 * assigned.
 */
using System;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Requests.Entities.V1;

public class RequestEntity
{
    public string Key
    {
        get;
        set;
    }

    public string Title
    {
        get;
        set;
    }

    public string Description
    {
        get;
        set;
    }

    public DateTime FromDate
    {
        get;
        set;
    }

    public DateTime ToDate
    {
        get;
        set;
    }

    public string Type
    {
        get;
        set;
    }

    public string TypeName
    {
        get;
        set;
    }

    public string Status
    {
        get;
        set;
    }

    public bool HasRecommendationStatus
    {
        get;
        set;
    }

    public bool IsUnread
    {
        get;
        set;
    }

    public string DepartmentCode
    {
        get;
        set;
    }

    public string DepartmentName
    {
        get;
        set;
    }
}
