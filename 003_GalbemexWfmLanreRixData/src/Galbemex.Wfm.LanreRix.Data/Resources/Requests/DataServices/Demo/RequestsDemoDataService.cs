/*
 * Serves a fixed in-memory set of six requests in place of a web API and implements two request
 * data-service interfaces. A static constructor builds the list once, with dates relative to the
 * day it runs, and every instance shares that list. Read flags cleared by MarkRequestAsRead
 * therefore stay cleared for the rest of the process and affect GetHasUnreadRequests.
 * GetRequestMessageLog finds the request in that list and pairs it with a canned message log from
 * GetMessages, whose entries are timed from the current clock on each call.
 */
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Core.ExtensionMethods;
using Galbemex.Wfm.LanreRix.Data.Common.ExtensionMethods;
using Galbemex.Wfm.LanreRix.Data.Resources.Requests.Entities.V1;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Requests.DataServices.Demo;

public class RequestsDemoDataService : DataServices.V1.IRequestsDataService, IRequestsDataService
{
    /// <summary>
    /// Assigned once in the static constructor. readonly fixes only the reference; the entities
    /// stay mutable, and MarkRequestAsRead edits them in place.
    /// </summary>
    private static readonly IEnumerable<RequestEntity> _Requests;

    public Task<Result<IEnumerable<RequestEntity>>> GetRequests(DateTime from, DateTime to, CancellationToken cancellationToken)
    {
        // Keeps requests whose FromDate is strictly later than from, so a request starting exactly
        // at from is dropped. With from set to midnight four days ago, keys 1 (today), 2
        // (today-3), 3 (today+5) and 5 (today+20) pass, while 4 (today-7) and 6 (today-40) do not.
        var requests = _Requests
            .Where(request => request.FromDate > from)
            .AsEnumerable();

        return requests.ToTaskResult();
    }

    public Task<Result<RequestMessageLogEntity>> GetRequestMessageLog(string requestKey, CancellationToken cancellationToken)
    {
        // First throws InvalidOperationException when no request has this key, so only keys 1 to 6
        // get a log.
        var request = _Requests.First(r => r.Key == requestKey);

        return new RequestMessageLogEntity
        {
            RequestKey = request.Key,
            Messages = GetMessages(requestKey).ToList()
        }.ToTaskResult();
    }

    /// <summary>
    /// Builds a fresh list on each call. Timestamps are offsets from DateTime.Now, so repeated
    /// calls return slightly later times, unlike the request dates fixed by the static constructor.
    /// Any key other than 1 to 6 gives an empty list.
    /// </summary>
    private IEnumerable<RequestMessageLogEntryEntity> GetMessages(string key)
    {
        var messages = new List<RequestMessageLogEntryEntity>();
        
        // Keys 1, 4, 5 and 6 get a userEntry followed one hour later by a processEntry. For key 1
        // that is Now minus 2 days 2 hours, then Now minus 2 days 1 hour.
        if (key == "1")
        {
            messages.Add(new RequestMessageLogEntryEntity
            {
                Message = "Ingen kommentar",
                TimeStamp = DateTime.Now.AddDays(-2).AddHours(-2),
                EntryType = "userEntry",
                Signature = "Du"
            });

            messages.Add(new RequestMessageLogEntryEntity
            {
                Message = "God tur",
                TimeStamp = DateTime.Now.AddDays(-2).AddHours(-1),
                EntryType = "processEntry",
                Signature = "Berg, Ola"
            });
        }

        // Keys 2 and 3 have only a userEntry. Each if tests a distinct key, so at most one block
        // adds messages.
        if (key == "2")
        {
            messages.Add(new RequestMessageLogEntryEntity
            {
                Message = "Ingen kommentar",
                TimeStamp = DateTime.Now.AddDays(-2).AddHours(-5),
                EntryType = "userEntry",
                Signature = "Du"
            });
        }

        if (key == "3")
        {
            // AddDays(-5).AddHours(3) lands 4 days 21 hours before Now, the only offset here that
            // adds hours.
            messages.Add(new RequestMessageLogEntryEntity
            {
                Message = "Ingen kommentar",
                TimeStamp = DateTime.Now.AddDays(-5).AddHours(3),
                EntryType = "userEntry",
                Signature = "Du"
            });
        }

        if (key == "4")
        {
            messages.Add(new RequestMessageLogEntryEntity
            {
                Message = "Ingen kommentar",
                TimeStamp = DateTime.Now.AddDays(-2).AddHours(-2),
                EntryType = "userEntry",
                Signature = "Du"
            });

            messages.Add(new RequestMessageLogEntryEntity
            {
                Message = "Godkjent uten kommentar",
                TimeStamp = DateTime.Now.AddDays(-2).AddHours(-1),
                EntryType = "processEntry",
                Signature = "Berg, Ola"
            });
        }

        if (key == "5")
        {
            messages.Add(new RequestMessageLogEntryEntity
            {
                Message = "Jeg trenger fri disse dagene, vi har fått barnefri og skal til syden.",
                TimeStamp = DateTime.Now.AddDays(-2).AddHours(-2),
                EntryType = "userEntry",
                Signature = "Du"
            });

            messages.Add(new RequestMessageLogEntryEntity
            {
                Message = "Da må du evt. ta permisjon uten lønn. Du har ikke nok feriedager tilgode.",
                TimeStamp = DateTime.Now.AddDays(-2).AddHours(-1),
                EntryType = "processEntry",
                Signature = "Berg, Ola"
            });
        }

        if (key == "6")
        {
            // Key 6 is dated 40 days back, in line with its request's FromDate of today minus 40
            // days.
            messages.Add(new RequestMessageLogEntryEntity
            {
                Message = "Ingen kommentar",
                TimeStamp = DateTime.Now.AddDays(-40).AddHours(-2),
                EntryType = "userEntry",
                Signature = "Du"
            });

            messages.Add(new RequestMessageLogEntryEntity
            {
                Message = "Godkjent uten kommentar",
                TimeStamp = DateTime.Now.AddDays(-40).AddHours(-1),
                EntryType = "processEntry",
                Signature = "Berg, Ola"
            });
        }
        
        return messages;
    }

    public Task MarkRequestAsRead(IEnumerable<string> requestKeys, CancellationToken cancellationToken)
    {
        // Marks matching requests read on the shared static list, so every instance and every
        // later GetHasUnreadRequests call sees the change. Keys that match no request are ignored.
        _Requests.Where(r => requestKeys.Contains(r.Key)).ForEach(r => r.IsUnread = false);

        return Task.CompletedTask;
    }

    public Task<Result<bool>> GetHasUnreadRequests(CancellationToken cancellationToken)
    {
        // Starts true because requests 1, 4 and 5 are created unread, and becomes false only after
        // all three are marked read.
        return _Requests.Any(r => r.IsUnread).ToTaskResult();
    }

    /// <summary>
    /// Runs once per process before the type is first used. The request dates come from
    /// DateTime.Today at that moment and do not move forward if the process stays up past midnight.
    /// </summary>
    static RequestsDemoDataService()
    {
        List<RequestEntity> requests =
        [
            new()
            {
                // Keys 1 to 6 are the only ones GetMessages has logs for and the only ones
                // GetRequestMessageLog accepts.
                Key = "1",
                Title = "Ferie dag",
                Description = $"{DateTime.Today:dd.MM.yyyy} (21:00-07:00)",
                FromDate = DateTime.Today,
                ToDate = DateTime.Today,
                Status = "approved",
                HasRecommendationStatus = false,
                IsUnread = true,
                Type = "absence",
                TypeName = "Fravær",
                DepartmentCode = "1000",
                DepartmentName = "Avdeling 1000"
            },
            new()
            {
                Key = "2",
                Title = "Ferievikar",
                Description = $"Vaktdetaljer: {DateTime.Today.AddDays(-3):dd.MM.yyyy} D3 (08:00-16:00). Timer: 8,00. Timer til avspasering: 5",
                FromDate = DateTime.Today.AddDays(-3),
                ToDate = DateTime.Today.AddDays(-3),
                Status = "unprocessed",
                HasRecommendationStatus = false,
                IsUnread = false,
                Type = "extra",
                TypeName = "Ekstra",
                DepartmentCode = "1000",
                DepartmentName = "Avdeling 1000"
            },
            new()
            {
                Key = "3",
                Title = "Ønsker innbyrdes bytte med Dahl, Nils",
                Description = $"Ønsker å bytte vakten N- ({DateTime.Today.AddDays(5):dd.MM.yyyy}) med D ({DateTime.Today.AddDays(6):dd.MM.yyyy})",
                FromDate = DateTime.Today.AddDays(5),
                ToDate = DateTime.Today.AddDays(5),
                Status = "unprocessed",
                HasRecommendationStatus = false,
                IsUnread = false,
                Type = "exchange",
                TypeName = "Bytte",
                DepartmentCode = "1000",
                DepartmentName = "Avdeling 1000"
            },
            new()
            {
                Key = "4",
                Title = $"Ferievikar ({DateTime.Today.AddDays(-7):dd.MM.yyyy})",
                Description = $"N (21:00-07:00), utrykning fra kl. 22:00 til 23:00",
                FromDate = DateTime.Today.AddDays(-7),
                ToDate = DateTime.Today.AddDays(-7),
                Status = "approved",
                HasRecommendationStatus = false,
                IsUnread = true,
                Type = "callout",
                TypeName = "Utrykning",
                DepartmentCode = "1000",
                DepartmentName = "Avdeling 1000"
            },
            new()
            {
                Key = "5",
                Title = $"Ferie 5 dgr/uke",
                Description = $"{DateTime.Today.AddDays(20):dd.MM.yyyy} - {DateTime.Today.AddDays(27):dd.MM.yyyy}",
                FromDate = DateTime.Today.AddDays(20),
                ToDate = DateTime.Today.AddDays(27),
                Status = "returned",
                HasRecommendationStatus = false,
                IsUnread = true,
                Type = "absence",
                TypeName = "Fravær",
                DepartmentCode = "1000",
                DepartmentName = "Avdeling 1000"
            },
            new()
            {
                Key = "6",
                Title = $"Ferievikar ({DateTime.Today.AddDays(-40):dd.MM.yyyy})",
                Description = $"N (21:00-07:00), utrykning fra kl. 22:00 til 23:00",
                FromDate = DateTime.Today.AddDays(-40),
                ToDate = DateTime.Today.AddDays(-40),
                Status = "approved",
                HasRecommendationStatus = false,
                IsUnread = false,
                Type = "callout",
                TypeName = "Utrykning",
                DepartmentCode = "1000",
                DepartmentName = "Avdeling 1000"
            }
        ];

        // The list is held only as IEnumerable. No method adds or removes requests; only IsUnread
        // changes.
        _Requests = requests;
    }
}
