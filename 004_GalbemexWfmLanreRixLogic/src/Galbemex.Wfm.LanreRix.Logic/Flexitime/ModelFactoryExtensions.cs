/*
 * Adapts the collection-based IModelFactory to single entities for the clock status and action
 * report factories.
 */
using System.Linq;
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities;
using Galbemex.Wfm.LanreRix.Logic.Flexitime.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Flexitime
{
	internal static class ModelFactoryExtensions
	{
		public static ClockStatusModel? CreateModel(this IModelFactory<ClockStatusEntity, ClockStatusModel> modelFactory, ClockStatusEntity entity)
		{
			// The entity is wrapped in a one-element array and the first model is taken. If the
			// factory yields nothing, the result is null.
			return modelFactory.CreateModels(new[] { entity }).FirstOrDefault();
		}

		public static ActionReportModel? CreateModel(this IModelFactory<ActionReportEntity, ActionReportModel> modelFactory, ActionReportEntity entity)
		{
			return modelFactory.CreateModels(new[] { entity }).FirstOrDefault();
		}
	}
}
