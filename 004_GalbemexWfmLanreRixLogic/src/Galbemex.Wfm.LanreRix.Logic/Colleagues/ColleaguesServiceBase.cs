/*
 * Gives versioned colleague services a common shape. A subclass supplies the raw entity fetch as a
 * Result, and this base maps successful entities to ColleagueModel through the injected model
 * factory.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Logic.Colleagues.Models;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Colleagues
{
    internal abstract class ColleaguesServiceBase<TColleaguesEntity> : RestServiceBase
        where TColleaguesEntity : class
    {
        private readonly IModelFactory<TColleaguesEntity, ColleagueModel> _ModelFactory;

        protected ColleaguesServiceBase(IModelFactory<TColleaguesEntity, ColleagueModel> modelFactory)
        {
            _ModelFactory = modelFactory ?? throw new ArgumentNullException(nameof(modelFactory));
        }

        public async Task<IEnumerable<ColleagueModel>?> GetColleaguesAsync(CancellationToken cancellationToken)
        {
            Result<IEnumerable<TColleaguesEntity>> result = await InternalGetColleaguesAsync(cancellationToken);

            // Success maps through CreateModels. A RestRequestException failure becomes null
            // through HandleResult, and any other exception is rethrown.
            return HandleResult(result, value => _ModelFactory.CreateModels(value), null);
        }

        /// <summary>
        /// Each API version implements this. Failures must be returned inside the Result, not
        /// thrown, to reach the null fallback.
        /// </summary>
        protected abstract Task<Result<IEnumerable<TColleaguesEntity>>> InternalGetColleaguesAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Defaults to true. Subclasses may override it to report the backend's own availability.
        /// </summary>
        public virtual Task<bool> IsColleaguesAvailable(CancellationToken cancellationToken)
        {
            return Task.FromResult(true);
        }
    }
}
