/*
 * Entry point for absence operations that resolves a versioned backend service on every call and
 * forwards the call to it. Each method first awaits the factory's Create; when that yields null,
 * list reads return an empty array, single reads and writes return null, and delete and the
 * availability checks return false. Create, update and delete publish a message on the bus only
 * after the backend reports success, so listeners never hear of a change that failed. No service
 * instance is kept between calls.
 */
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Absence
{
    internal sealed class RestAbsenceService : IRestAbsenceService
    {
        /// <summary>
        /// May yield null, and every method here handles that case without throwing.
        /// </summary>
        private readonly Factories.IAbsenceServiceFactory _AbsenceServiceFactory;
        /// <summary>
        /// Used only to announce successful writes; each message is built with no arguments, so it
        /// carries no request data.
        /// </summary>
        private readonly Gat.MessageBus.IBus _Bus;

        public RestAbsenceService(Factories.IAbsenceServiceFactory absenceServiceFactory, Gat.MessageBus.IBus bus)
        {
            _AbsenceServiceFactory = absenceServiceFactory ?? throw new ArgumentNullException(nameof(absenceServiceFactory));
            _Bus = bus ?? throw new ArgumentNullException(nameof(bus));
        }

        /// <summary>
        /// A missing service gives an empty array rather than null, so callers can enumerate
        /// without a null check.
        /// </summary>
        public async Task<IEnumerable<AbsenceCodeGroupModel>> GetAbsenceCodeGroupsAsync(CancellationToken cancellationToken)
        {
            var service = await _AbsenceServiceFactory.Create(cancellationToken);
            return service == null ? Array.Empty<AbsenceCodeGroupModel>() : await service.GetAbsenceCodeGroupsAsync(cancellationToken);
        }

        public async Task<IEnumerable<AbsenceCodeModel>> GetAbsenceCodesAsync(string departmentCode, CancellationToken cancellationToken)
        {
            var service = await _AbsenceServiceFactory.Create(cancellationToken);
            return service == null ? Array.Empty<AbsenceCodeModel>() : await service.GetAbsenceCodesAsync(departmentCode, cancellationToken);
        }

        public async Task<IEnumerable<AbsenceDepartmentModel>> GetAbsenceDepartmentsAsync(CancellationToken cancellationToken)
        {
            var service = await _AbsenceServiceFactory.Create(cancellationToken);
            return service == null ? Array.Empty<AbsenceDepartmentModel>() : await service.GetAbsenceDepartmentsAsync(cancellationToken);
        }

        public async Task<IEnumerable<AbsenceRequestModel>> GetAbsenceRequestsAsync(DateTime fromDate, DateTime toDate, int? count, CancellationToken cancellationToken)
        {
            var service = await _AbsenceServiceFactory.Create(cancellationToken);
            return service == null ? Array.Empty<AbsenceRequestModel>() : await service.GetAbsenceRequestsAsync(fromDate, toDate, count, cancellationToken);
        }

        /// <summary>
        /// Unlike the list methods, a missing service yields null here, so callers must check the
        /// result.
        /// </summary>
        public async Task<AbsenceRequestModel> GetAbsenceRequestAsync(string absenceRequestKey, CancellationToken cancellationToken)
        {
            var service = await _AbsenceServiceFactory.Create(cancellationToken);
            return service == null ? null : await service.GetAbsenceRequestAsync(absenceRequestKey, cancellationToken);
        }

        /// <summary>
        /// Arguments are forwarded unchanged; this class does no validation of the interval, codes
        /// or keys.
        /// </summary>
        public async Task<AbsenceRequestModel> CreateAbsenceRequestAsync(Core.Intervals.Interval<DateTime> interval, bool isAllDayEvent, int numberOfAbsenceDays, string absenceCodeCode, string departmentCode, string shiftKey, string comment, string childKey, IEnumerable<AbsencePropertyValueModel> absenceProperties, CancellationToken cancellationToken)
        {
            var service = await _AbsenceServiceFactory.Create(cancellationToken);
            if (service == null)
            {
                return null;
            }

            var result = await service.CreateAbsenceRequestAsync(interval, isAllDayEvent, numberOfAbsenceDays, absenceCodeCode, departmentCode, shiftKey, comment, childKey, absenceProperties, cancellationToken);

            // A null result means nothing was created, so no message goes out; Publish is called
            // without await.
            if (result != null)
            {
                _Bus.Publish(new Messages.AbsenceRequestCreatedMessage());
            }

            return result;
        }

        public async Task<AbsenceRequestModel> UpdateAbsenceRequestAsync(string selfServiceKey, Core.Intervals.Interval<DateTime> interval, bool isAllDayEvent, int numberOfAbsenceDays, string absenceCodeCode, string departmentCode, string shiftKey, string comment, string childKey, IEnumerable<AbsencePropertyValueModel> absenceProperties, CancellationToken cancellationToken)
        {
            var service = await _AbsenceServiceFactory.Create(cancellationToken);
            if (service == null)
            {
                return null;
            }

            var result = await service.UpdateAbsenceRequestAsync(selfServiceKey, interval, isAllDayEvent, numberOfAbsenceDays, absenceCodeCode, departmentCode, shiftKey, comment, childKey, absenceProperties, cancellationToken);

            // Only a non-null result publishes the updated message, mirroring create.
            if (result != null)
            {
                _Bus.Publish(new Messages.AbsenceRequestUpdatedMessage());
            }

            return result;
        }

        public async Task<IEnumerable<ChildModel>> GetChildrenAsync(CancellationToken cancellationToken)
        {
            var service = await _AbsenceServiceFactory.Create(cancellationToken);
            return service == null ? Array.Empty<ChildModel>() : await service.GetChildrenAsync(cancellationToken);
        }

        /// <summary>
        /// Returns false both when no service is resolved and when the service reports failure, so
        /// callers cannot tell the two apart.
        /// </summary>
        public async Task<bool> DeleteAbsenceRequestAsync(string absenceRequestKey, CancellationToken cancellationToken)
        {
            var service = await _AbsenceServiceFactory.Create(cancellationToken);
            if (service == null)
            {
                return false;
            }

            var result = await service.DeleteAbsenceRequestAsync(absenceRequestKey, cancellationToken);

            // Only a true result publishes the deleted message.
            if (result)
            {
                _Bus.Publish(new Messages.AbsenceRequestDeletedMessage());
            }

            return result;
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so a null service is never called; the V5 service answers
        /// false and the V6 service answers true.
        /// </summary>
        public async Task<bool> IsAbsencePropertiesAvailable(CancellationToken cancellationToken)
        {
            var service = await _AbsenceServiceFactory.Create(cancellationToken);

            return service != null && await service.IsAbsencePropertiesAvailable(cancellationToken);
        }

        /// <summary>
        /// Both V5 and V6 answer true, so with either of them false here means the factory returned
        /// no service.
        /// </summary>
        public async Task<bool> IsAbsenceRequestAvailable(CancellationToken cancellationToken)
        {
            var service = await _AbsenceServiceFactory.Create(cancellationToken);

            return service != null && await service.IsAbsenceRequestAvailable(cancellationToken);
        }
    }
}
