/*
 * Supplies configuration to ConfigServiceBase by implementing its three Internal* hooks: default
 * values, features keyed by string, and accessible departments. Each hook reads from the
 * IConfigDataService of the Demo data namespace, awaiting the call with the caller's token. It
 * then passes the raw result to HandleResult, with null as the second argument, and returns what
 * HandleResult gives back.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.Config.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.Config.Entities;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.LanreRix.Logic.Config.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Config.Demo;
internal sealed class ConfigService : ConfigServiceBase, IConfigService
{
    private readonly IConfigDataService _ConfigDataService;
    /// <summary>
    /// Only the data service is kept here, while the two model factories and the bus go to the base
    /// class. A null data service throws at construction rather than on the first hook call.
    /// </summary>
    public ConfigService(IConfigDataService configDataService, IModelFactory<DefaultValueEntity, DefaultValueModel> configModelFactory, IModelFactory<Department, DepartmentModel> departmentModelFactory, IBus bus) : base(configModelFactory, departmentModelFactory, bus)
    {
        _ConfigDataService = configDataService ?? throw new ArgumentNullException(nameof(configDataService));
    }

    protected override async Task<DefaultValueEntity?> InternalGetDefaultValuesAsync(CancellationToken cancellationToken)
    {
        var result = await _ConfigDataService.GetDefaultValuesAsync(cancellationToken);
        return HandleResult(result, null);
    }

    protected override async Task<Dictionary<string, object>?> InternalGetFeaturesAsync(CancellationToken cancellationToken)
    {
        var result = await _ConfigDataService.GetFeaturesAsync(cancellationToken);
        return HandleResult(result, null);
    }


    protected override async Task<IEnumerable<Department>?> InternalGetAccessibleDepartmentsAsync(CancellationToken cancellationToken)
    {
        var result = await _ConfigDataService.GetAccessibleDepartmentsAsync(cancellationToken);
        return HandleResult(result, null);
    }
}
