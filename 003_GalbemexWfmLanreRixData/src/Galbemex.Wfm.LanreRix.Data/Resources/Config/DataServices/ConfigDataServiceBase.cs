/*
 * Fetches configuration from the remote API through the inherited GetAsync, building each route
 * from the Version that a derived class supplies. Default values and accessible departments come
 * back as received. The feature map has three of its keys renamed before the caller sees it.
 * Errors from GetAsync pass through unchanged as faulted results.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.Config.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Config.DataServices;

public abstract class ConfigDataServiceBase : AppDataServiceBase
{
    /// <summary>
    /// Goes into every route, so a derived class returning "v1" makes the defaults call request
    /// "api/v1/Config/defaultvalues".
    /// </summary>
    protected abstract String Version { get; }

    protected ConfigDataServiceBase(IAppDataServiceFactory dataServiceFactory) : base(dataServiceFactory) { }

    public Task<Result<DefaultValueEntity>> GetDefaultValuesAsync(CancellationToken cancellationToken) =>
        GetAsync<DefaultValueEntity>($"api/{Version}/Config/defaultvalues", cancellationToken);

    public Task<Result<IEnumerable<Department>>> GetAccessibleDepartmentsAsync(CancellationToken cancellationToken) =>
        GetAsync<IEnumerable<Department>>($"api/{Version}/Config/accessibledepartments", cancellationToken);

    public async Task<Result<Dictionary<String, Object>>> GetFeaturesAsync(CancellationToken cancellationToken)
    {
        Result<Dictionary<String, Object>> result = await GetAsync<Dictionary<String, Object>>($"api/{Version}/config/features", cancellationToken);
        // Match unwraps the result: the success branch rewrites keys, and the failure branch wraps
        // the same exception again.
        return result.Match(response =>
        {
            Dictionary<String, Object> features = response;

            // A null body yields a successful result holding null rather than an error.
            if (features is null)
                return new Result<Dictionary<String, Object>>(features);

            // Rename actions
            if (features.TryGetValue("callout", out Object callout))
            {
                // Remove then Add moves the value, so {"callout": x} becomes {"callouts": x}; the
                // response must not already hold the new key, since Dictionary.Add throws on a
                // duplicate.
                features.Remove("callout");
                features.Add("callouts", callout);
            }

            if (features.TryGetValue("workbook", out Object workbook))
            {
                features.Remove("workbook");
                features.Add("workschedule", workbook);
            }

            if (features.TryGetValue("timesheet", out Object timesheet))
            {
                features.Remove("timesheet");
                features.Add("timesheets", timesheet);
            }

            return new Result<Dictionary<String, Object>>(features);
        }, exception =>
        {
            return new Result<Dictionary<String, Object>>(exception);
        });
    }
}
