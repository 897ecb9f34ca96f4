/*
 * Serves absence data for the currently selected account, with four lookups going through
 * per-account caches and every other call going straight to the REST absence service. Each cache
 * is given a private loader method that forwards to the REST service, and is queried with the
 * account GUID that the base class reports at the moment of the call. Collection lookups turn a
 * null cache result into an empty array, so callers never get a null list. The single-request
 * lookup can still return null. Request lists, create, update, delete, children and the
 * availability checks are never cached.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Core.Intervals;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.ServiceLayer;

namespace Galbemex.Wfm.LanreRix.Logic.Absence
{
    internal sealed class CachedAbsenceService : ServiceBase, IAbsenceService
    {
        /// <summary>
        /// Backs both the cache loaders and the pass-through calls.
        /// </summary>
        private readonly IRestAbsenceService _AbsenceService;
        private readonly AccountCache<IEnumerable<AbsenceCodeGroupModel>> _AbsenceCodeGroupsCache;
        /// <summary>
        /// Keyed by department code within each account, so each department's code list is looked
        /// up separately.
        /// </summary>
        private readonly KeyBasedAccountCache<string, IEnumerable<AbsenceCodeModel>> _AbsenceCodesCache;
        private readonly AccountCache<IEnumerable<AbsenceDepartmentModel>> _AbsenceDepartmentsCache;
        /// <summary>
        /// The value type is nullable because its loader may return no request for a key.
        /// </summary>
        private readonly KeyBasedAccountCache<string, AbsenceRequestModel?> _AbsenceRequestCache;

        public CachedAbsenceService(IRestAbsenceService absenceService, IAccountService accountService, IBus bus, IAppStates appStates) : base(accountService)
        {
            // Bus and app states are only handed to the caches, but they are checked here so a
            // missing dependency fails before any cache is built; accountService goes to the base
            // class unchecked here.
            if (bus == null)
            {
                throw new ArgumentNullException(nameof(bus));
            }

            if (appStates == null)
            {
                throw new ArgumentNullException(nameof(appStates));
            }

            _AbsenceService = absenceService ?? throw new ArgumentNullException(nameof(absenceService));

            // Loaders are passed as method groups, so each cache calls back into the private
            // forwarding methods below when it needs data.
            _AbsenceCodeGroupsCache = new AccountCache<IEnumerable<AbsenceCodeGroupModel>>(bus, GetAbsenceCodeGroups, appStates);
            _AbsenceCodesCache = new KeyBasedAccountCache<string, IEnumerable<AbsenceCodeModel>>(bus, GetAbsenceCodes, appStates);
            _AbsenceDepartmentsCache = new AccountCache<IEnumerable<AbsenceDepartmentModel>>(bus, GetAbsenceDepartments, appStates);
            _AbsenceRequestCache = new KeyBasedAccountCache<string, AbsenceRequestModel?>(bus, GetAbsenceRequests, appStates);
        }

        public async Task<IEnumerable<AbsenceCodeGroupModel>> GetAbsenceCodeGroupsAsync(CancellationToken cancellationToken)
        {
            // The account GUID is read on every call, so after an account switch the lookup uses
            // the new account's entry instead of the old one.
            IEnumerable<AbsenceCodeGroupModel>? absenceCodeGroups = await _AbsenceCodeGroupsCache.GetCachedItem(GetSelectedAccountGuid(), cancellationToken);

            // A null from the cache becomes an empty array, so callers can enumerate the result
            // without a null check.
            return absenceCodeGroups ?? Array.Empty<AbsenceCodeGroupModel>();
        }

        public async Task<IEnumerable<AbsenceCodeModel>> GetAbsenceCodesAsync(string departmentCode, CancellationToken cancellationToken)
        {
            // Both keys are used: account A with department "X" and account A with department "Y"
            // are looked up as separate entries.
            IEnumerable<AbsenceCodeModel>? absenceCodes = await _AbsenceCodesCache.GetCachedItem(GetSelectedAccountGuid(), departmentCode, cancellationToken);

            return absenceCodes ?? Array.Empty<AbsenceCodeModel>();
        }

        public async Task<IEnumerable<AbsenceDepartmentModel>> GetAbsenceDepartmentsAsync(CancellationToken cancellationToken)
        {
            IEnumerable<AbsenceDepartmentModel>? absenceDepartments = await _AbsenceDepartmentsCache.GetCachedItem(GetSelectedAccountGuid(), cancellationToken);

            return absenceDepartments ?? Array.Empty<AbsenceDepartmentModel>();
        }

        /// <summary>
        /// Not cached: each call with its own date range and count goes straight to the REST
        /// service.
        /// </summary>
        public Task<IEnumerable<AbsenceRequestModel>> GetAbsenceRequestsAsync(DateTime fromDate, DateTime toDate, int? count, CancellationToken cancellationToken)
        {
            return _AbsenceService.GetAbsenceRequestsAsync(fromDate, toDate, count, cancellationToken);
        }

        public Task<AbsenceRequestModel?> GetAbsenceRequestAsync(string absenceRequestKey, CancellationToken cancellationToken)
        {
            // Unlike the collection lookups, there is no fallback, so a null request is returned
            // to the caller as it is.
            return _AbsenceRequestCache.GetCachedItem(GetSelectedAccountGuid(), absenceRequestKey, cancellationToken);
        }

        public Task<AbsenceRequestModel?> CreateAbsenceRequestAsync(Interval<DateTime> interval, bool isAllDayEvent, int numberOfAbsenceDays, string? absenceCodeCode, string? departmentCode, string? shiftKey, string? comment, string? childKey, IEnumerable<AbsencePropertyValueModel> absenceProperties, CancellationToken cancellationToken)
        {
            // Writes go straight to the REST service; none of this class's caches is read or
            // changed here.
            return _AbsenceService.CreateAbsenceRequestAsync(interval, isAllDayEvent, numberOfAbsenceDays, absenceCodeCode, departmentCode, shiftKey, comment, childKey, absenceProperties, cancellationToken);
        }

        public Task<AbsenceRequestModel?> UpdateAbsenceRequestAsync(string selfServiceKey, Interval<DateTime> interval, bool isAllDayEvent, int numberOfAbsenceDays, string? absenceCodeCode, string? departmentCode, string? shiftKey, string? comment, string? childKey, IEnumerable<AbsencePropertyValueModel> absenceProperties, CancellationToken cancellationToken)
        {
            // Also leaves _AbsenceRequestCache as it is for this key.
            return _AbsenceService.UpdateAbsenceRequestAsync(selfServiceKey, interval, isAllDayEvent, numberOfAbsenceDays, absenceCodeCode, departmentCode, shiftKey, comment, childKey, absenceProperties, cancellationToken);
        }

        public Task<IEnumerable<ChildModel>> GetChildrenAsync(CancellationToken cancellationToken)
        {
            return _AbsenceService.GetChildrenAsync(cancellationToken);
        }

        public Task<bool> DeleteAbsenceRequestAsync(string absenceRequestKey, CancellationToken cancellationToken)
        {
            // Deletion likewise does not touch the request cache.
            return _AbsenceService.DeleteAbsenceRequestAsync(absenceRequestKey, cancellationToken);
        }

        public Task<bool> IsAbsencePropertiesAvailable(CancellationToken cancellationToken)
        {
            // Routed through a private helper that forwards to the REST service, so the result is
            // not cached.
            return GetIsAbsencePropertiesAvailable(cancellationToken);
        }

        public Task<bool> IsAbsenceRequestAvailable(CancellationToken cancellationToken)
        {
            return GetIsAbsenceRequestAvailable(cancellationToken);
        }

        /// <summary>
        /// Loader for the code-groups cache; it takes only a token because that cache is keyed by
        /// account alone.
        /// </summary>
        private Task<IEnumerable<AbsenceCodeGroupModel>> GetAbsenceCodeGroups(CancellationToken cancellationToken)
        {
            return _AbsenceService.GetAbsenceCodeGroupsAsync(cancellationToken);
        }

        /// <summary>
        /// Loader for the codes cache, which passes in the department key from
        /// GetAbsenceCodesAsync.
        /// </summary>
        private Task<IEnumerable<AbsenceCodeModel>> GetAbsenceCodes(string departmentCode, CancellationToken cancellationToken)
        {
            return _AbsenceService.GetAbsenceCodesAsync(departmentCode, cancellationToken);
        }

        private Task<IEnumerable<AbsenceDepartmentModel>> GetAbsenceDepartments(CancellationToken cancellationToken)
        {
            return _AbsenceService.GetAbsenceDepartmentsAsync(cancellationToken);
        }

        /// <summary>
        /// Loads one request for the given key, the shape the request cache expects.
        /// </summary>
        private Task<AbsenceRequestModel?> GetAbsenceRequests(string absenceRequestKey, CancellationToken cancellationToken)
        {
            return _AbsenceService.GetAbsenceRequestAsync(absenceRequestKey, cancellationToken);
        }

        private Task<bool> GetIsAbsenceRequestAvailable(CancellationToken cancellationToken)
        {
            return _AbsenceService.IsAbsenceRequestAvailable(cancellationToken);
        }

        private Task<bool> GetIsAbsencePropertiesAvailable(CancellationToken cancellationToken)
        {
            return _AbsenceService.IsAbsencePropertiesAvailable(cancellationToken);
        }
    }
}
