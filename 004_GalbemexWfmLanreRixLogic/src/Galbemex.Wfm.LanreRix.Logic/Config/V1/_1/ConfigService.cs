/*
 * Config service for the V1.1 API, in which default values, features and accessible departments
 * are all fetched through the V1.1 data service. Each data-service result goes through
 * HandleResult with a null default. Unlike V1, default values and departments are not answered
 * locally, so here they can come back null, and the base class then returns null for them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.Config.DataServices.V1._1;
using Galbemex.Wfm.LanreRix.Data.Resources.Config.Entities;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.LanreRix.Logic.Config.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;
using Galbemex.Wfm.Gat.MessageBus;

namespace Galbemex.Wfm.LanreRix.Logic.Config.V1._1
{
    internal sealed class ConfigService : ConfigServiceBase, IConfigService
    {
        private readonly IConfigDataService _ConfigDataService;

        public ConfigService(IConfigDataService configDataService,
            IModelFactory<DefaultValueEntity, DefaultValueModel> configModelFactory,
            IModelFactory<Department, DepartmentModel> departmentModelFactory,
            IBus bus) : base(configModelFactory, departmentModelFactory, bus)
        {
            _ConfigDataService = configDataService ?? throw new ArgumentNullException(nameof(configDataService));
        }

        protected override async Task<DefaultValueEntity?> InternalGetDefaultValuesAsync(CancellationToken cancellationToken)
        {
            var result = await _ConfigDataService.GetDefaultValuesAsync(cancellationToken);
            // A null entity here makes the base GetDefaultValuesAsync return null without calling
            // the model factory.
            return HandleResult(result, default(DefaultValueEntity));
        }

        protected override async Task<Dictionary<string, object>?> InternalGetFeaturesAsync(CancellationToken cancellationToken)
        {
            var result = await _ConfigDataService.GetFeaturesAsync(cancellationToken);
            return HandleResult(result, default(Dictionary<string, object>));
        }

        protected override async Task<IEnumerable<Department>?> InternalGetAccessibleDepartmentsAsync(CancellationToken cancellationToken)
        {
            var result = await _ConfigDataService.GetAccessibleDepartmentsAsync(cancellationToken);
            // A null here makes the base GetAccessibleDepartmentsAsync return null instead of
            // mapping departments.
            return HandleResult(result, default(IEnumerable<Department>));
        }
    }
}
