/*
 * V1.1 colleagues backend. It fetches entities through the V1.1 data service and relies on the
 * base class for mapping and REST failure fallback.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.Colleagues.DataServices.V1._1;
using Galbemex.Wfm.LanreRix.Data.Resources.Colleagues.Entities.V1._1;
using Galbemex.Wfm.LanreRix.Logic.Colleagues.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Colleagues.V1._1
{
    /// <summary>
    /// IsColleaguesAvailable is not overridden, so it reports true whenever the factory selects
    /// this class.
    /// </summary>
    internal sealed class ColleaguesService : ColleaguesServiceBase<ColleaguesEntity>, IColleaguesService
    {
        private readonly IColleaguesDataService _DataService;

        public ColleaguesService(IColleaguesDataService dataService, IModelFactory<ColleaguesEntity, ColleagueModel> modelFactory)
            : base(modelFactory)
        {
            _DataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
        }

        /// <summary>
        /// Passes the data service's Result through unchanged so the base can map it or fall back.
        /// </summary>
        protected override Task<Result<IEnumerable<ColleaguesEntity>>> InternalGetColleaguesAsync(CancellationToken cancellationToken)
            => _DataService.GetColleaguesAsync(cancellationToken);
    }
}
