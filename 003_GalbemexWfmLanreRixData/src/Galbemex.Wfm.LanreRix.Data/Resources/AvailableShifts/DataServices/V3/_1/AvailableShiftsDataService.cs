/*
 * Version 3.1 service using the v3 entity, with all calls inherited from the base, including the
 * body-posted yes-please comment.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities.V3;

namespace Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.DataServices.V3._1
{
    public sealed class AvailableShiftsDataService : AvailableShiftsDataServiceBase<AvailableShiftEntity>, IAvailableShiftsDataService
    {
        public AvailableShiftsDataService(IAppDataServiceFactory dataServiceFactory)
            : base(dataServiceFactory)
        {
        }

        /// <summary>
        /// Every listing and yes-please route derives from this value.
        /// </summary>
        protected override string EndpointUrl => "api/v3.1/availableshifts";
    }
}
