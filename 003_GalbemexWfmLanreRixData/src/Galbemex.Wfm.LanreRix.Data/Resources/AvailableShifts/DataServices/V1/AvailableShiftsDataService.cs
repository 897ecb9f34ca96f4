/*
 * Targets the v1 available-shifts route and sends the yes-please comment in the query string
 * instead of a request body.
 */
using LanguageExt.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities.V1;

namespace Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.DataServices.V1
{
    public sealed class AvailableShiftsDataService : AvailableShiftsDataServiceBase<AvailableShiftEntity>, IAvailableShiftsDataService
    {
        public AvailableShiftsDataService(IAppDataServiceFactory dataServiceFactory)
            : base(dataServiceFactory)
        {
        }

        protected override string EndpointUrl => "api/v1/availableshifts";

		public override async Task<Result<AvailableShiftEntity>> ConfirmYesPlease(string shiftId, string yesPleaseComment, CancellationToken cancellationToken)
		{
			// Uri.EscapeDataString keeps the comment a single query value, so "a&b c" is sent as
			// "a%26b%20c". A null comment becomes "?comment=" with nothing after it. The first
			// shift of the returned list is the result, as in the base.
			var result = await PostAsync<List<AvailableShiftEntity>>($"{EndpointUrl}/{shiftId}/yesplease?comment={Uri.EscapeDataString(yesPleaseComment ?? string.Empty)}", cancellationToken);

			return result.Match(value => value.FirstOrDefault(), exception => new Result<AvailableShiftEntity>(exception));
		}
	}
}
