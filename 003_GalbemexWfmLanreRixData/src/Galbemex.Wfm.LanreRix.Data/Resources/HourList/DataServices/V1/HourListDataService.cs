/*
 * Binds the shared timesheet routes to API version "v1" and exposes them through
 * IHourListDataService for that version.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Attributes;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;

namespace Galbemex.Wfm.LanreRix.Data.Resources.HourList.DataServices.V1;

[ServiceLayerDataService]
public sealed class HourListDataService : HourListDataServiceBase, IHourListDataService
{
    public HourListDataService(IAppDataServiceFactory dataServiceFactory) : base(dataServiceFactory)
    {
    }

    protected override string Version => "v1";
}
