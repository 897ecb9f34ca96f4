/*
 * Turns request entities from the data layer into logic models, for requests, for message logs and
 * for their entries. The message log mapping reuses the entry mapping for each log's messages, so
 * a log arrives with its entries already mapped. Each mapping is a lazy Select that runs when
 * enumerated, except each log's entries, which are materialized with ToList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.LanreRix.Data.Resources.Requests.Entities.V1;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.LanreRix.Logic.Requests.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Requests.Factories;

public sealed class RequestModelFactory :
    IModelFactory<RequestEntity, RequestModel>,
    IModelFactory<RequestMessageLogEntity, RequestMessageLogModel>,
    IModelFactory<RequestMessageLogEntryEntity, RequestMessageLogEntryModel>
{
    private const string UserEntryType = "userEntry";

    public IEnumerable<RequestModel> CreateModels(IEnumerable<RequestEntity> entities)
    {
        return entities.Select(CreateModel);
    }

    public IEnumerable<RequestMessageLogModel> CreateModels(IEnumerable<RequestMessageLogEntity> entities)
    {
        // A null Messages collection becomes an empty list, so a mapped log never carries null
        // messages.
        return entities.Select(entity => new RequestMessageLogModel(entity.RequestKey, CreateModels(entity.Messages ?? []).ToList()));
    }

    public IEnumerable<RequestMessageLogEntryModel> CreateModels(IEnumerable<RequestMessageLogEntryEntity> entities)
    {
        // The entry type is compared ignoring case, so "userEntry" or "USERENTRY" becomes an
        // employee response. Any other value, null included, becomes a processor response.
        return entities.Select(entity => new RequestMessageLogEntryModel(
            entity.TimeStamp,
            entity.Signature,
            entity.Message,
            string.Equals(entity.EntryType, UserEntryType, StringComparison.OrdinalIgnoreCase)
                ? RequestMessageLogEntryType.RequestEmployeeResponse
                : RequestMessageLogEntryType.RequestProcessorResponse));
    }

    private static RequestModel CreateModel(RequestEntity entity)
    {
        if (entity == null)
            throw new ArgumentNullException(nameof(entity));

        // Parsing ignores case, so "approved" maps to Approved. A null, empty or unparsable status
        // falls back to Unprocessed instead of failing the whole list.
        var status = Enum.TryParse<RequestStatus>(entity.Status, true, out var result) ? result : RequestStatus.Unprocessed;

        return new RequestModel(entity.Key, entity.Title, entity.Description, entity.FromDate, entity.ToDate, entity.Type, entity.TypeName,
            status, entity.HasRecommendationStatus, entity.IsUnread, entity.DepartmentCode, entity.DepartmentName);
    }
}
