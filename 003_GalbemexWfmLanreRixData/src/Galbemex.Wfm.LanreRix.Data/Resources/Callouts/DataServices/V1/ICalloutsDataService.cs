/*
 * First version of the callout request data contract: fetch, create, edit and delete one callout.
 * Each call takes a cancellation token and returns a LanguageExt Result, which holds either the
 * callout entity (or a string for delete) or a failure.
 */
using System;
using System.Threading.Tasks;
using LanguageExt.Common;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Callouts.DataServices.V1
{
    public interface ICalloutsDataService
    {
        public Task<Result<Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V1.CalloutEntity>> GetCalloutRequest(string selfServiceId, CancellationToken cancellationToken);

        public Task<Result<Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V1.CalloutEntity>> CreateCalloutRequest(
            string departmentCode,
            int dayDataId,
            DateTime fromTime,
            DateTime toTime,
            string comment,
            CancellationToken cancellationToken);

        /// <summary>
        /// The self-service id is an int here, while GetCalloutRequest and DeleteCalloutRequest
        /// take it as a string, so a caller moving between these calls must convert it.
        /// </summary>
        public Task<Result<Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V1.CalloutEntity>> EditCalloutRequest(
            int selfServiceId,
            string departmentCode,
            int dayDataId,
            DateTime fromTime,
            DateTime toTime,
            string comment,
            CancellationToken cancellationToken);

        public Task<Result<string>> DeleteCalloutRequest(
            string selfServiceId,
            CancellationToken cancellationToken);
    }
}
