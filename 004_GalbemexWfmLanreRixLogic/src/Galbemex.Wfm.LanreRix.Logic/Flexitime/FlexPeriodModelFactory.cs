/*
 * Turns history entities into FlexPeriodModel objects for FlexitimeServiceBase.GetHistory.
 */
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities;
using Galbemex.Wfm.LanreRix.Logic.Flexitime.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Flexitime
{
	internal sealed class FlexPeriodModelFactory : IModelFactory<FlexPeriodEntity, FlexPeriodModel>
	{
		public IEnumerable<FlexPeriodModel> CreateModels(IEnumerable<FlexPeriodEntity> entities)
		{
			// Select is deferred, so no model is built until the result is enumerated, and each
			// enumeration builds new models. A null sequence throws ArgumentNullException at once.
			return entities.Select(CreateModel);
		}

		private FlexPeriodModel CreateModel(FlexPeriodEntity entity)
		{
			return new FlexPeriodModel(entity);
		}
	}
}
