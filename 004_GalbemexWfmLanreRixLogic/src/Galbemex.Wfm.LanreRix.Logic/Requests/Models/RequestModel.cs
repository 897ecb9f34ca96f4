/*
 * An immutable view of one request as the logic layer exposes it, built by RequestModelFactory.
 * Only the key is checked for null; every other text value passes through as given, so the title,
 * description, type and department values may be null.
 */
using System;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Requests.Models;

/// <summary>
/// A request the user has sent.
/// </summary>
public sealed class RequestModel
{
    public RequestModel(string key, string title, string description, DateTime fromDate, DateTime toDate, string type, string typeName,
        RequestStatus status, bool hasRecommendationStatus, bool isUnread, string departmentCode, string departmentName)
    {
        Key = key ?? throw new ArgumentNullException(nameof(key));
        Title = title;
        Description = description;
        FromDate = fromDate;
        ToDate = toDate;
        Type = type;
        TypeName = typeName;
        // When built by RequestModelFactory, the status is already an enum value, and unknown
        // source values have become Unprocessed.
        Status = status;
        HasRecommendationStatus = hasRecommendationStatus;
        IsUnread = isUnread;
        DepartmentCode = departmentCode;
        DepartmentName = departmentName;
    }

    public string Key { get; }
    public string Title { get; }
    public string Description { get; }
    public DateTime FromDate { get; }
    public DateTime ToDate { get; }
    public string Type { get; }
    public string TypeName { get; }
    public RequestStatus Status { get; }
    public bool HasRecommendationStatus { get; }
    public bool IsUnread { get; }
    public string DepartmentCode { get; }
    public string DepartmentName { get; }
}
