/*
 * Provides a demo colleagues service that reads colleague entities from a demo data service.
 * Mapping those entities to models is left to ColleaguesServiceBase, through the model factory
 * passed to the base constructor. It reports colleagues as available without asking the data
 * service.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Resources.Colleagues.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.Colleagues.Entities.V1._1;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Logic.Colleagues.Models;
namespace Galbemex.Wfm.LanreRix.Logic.Colleagues.Demo;

internal sealed class ColleaguesService : ColleaguesServiceBase<ColleaguesEntity>, IColleaguesService
{

    public ColleaguesService(IColleaguesDataService dataService, IModelFactory<ColleaguesEntity, ColleagueModel> modelFactory) : base(modelFactory)
    {
        _DataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
    }

    protected override Task<Result<IEnumerable<ColleaguesEntity>>> InternalGetColleaguesAsync(CancellationToken cancellationToken)
    {
        return _DataService.GetColleaguesAsync(cancellationToken);
    }
    
    /// <summary>
    /// The token is not used, and the answer is always a completed task holding true.
    /// </summary>
    public override Task<bool> IsColleaguesAvailable(CancellationToken cancellationToken)
    {
        return Task.FromResult(true);
    }

    private readonly IColleaguesDataService _DataService;
}
