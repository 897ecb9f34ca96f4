/*
 * Serves fixed, in-memory about data instead of calling the back end, using one set of methods for
 * both the base and the V1_1 about interfaces. Each call builds a new entity and returns it as an
 * already completed task, and no state is kept between calls.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.About.DataServices.Demo
{
    using Common.ExtensionMethods;
    using Entities;
    using LanguageExt.Common;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using V1_1 = About.DataServices.V1._1;

    /// <summary>
    /// About data service.
    /// </summary>
    public sealed class AboutDataService : IAboutDataService, V1_1.IAboutDataService
    {
        #region IAboutDataService members -----------------------------------------------------------------------------

        /// <summary>
        /// Gets the about information.
        /// </summary>
        public Task<Result<AboutEntity>> GetAboutAsync()
        {
            // Keys are resource names and values are their version strings. The about entry lists
            // 1.0 and 1.1, the same pair that GetResourceVersionsAsync returns.
            var about = new AboutEntity
            {
                ApiGatVersion = "9.9.9.9",
                ApiResourceVersions = new Dictionary<string, string[]>
                {
                    { "about", new[] { "1.0", "1.1" } },
                    { "absences", new[] { "6.0" } },
                    { "availability", new[] { "1.0" } },
                    { "availableshifts", new[] { "1.0", "2.0", "2.1", "3.0", "3.1" } },
                    { "banks", new[] { "1.0", "2.0", "2.1" } },
                    { "calendar", new[] { "1.0", "2.0" } },
                    { "callouts", new[] { "1.0", "2.0", "2.1", "3.0" } },
                    { "clientaccess", new[] { "1.0" } },
                    { "colleagues", new[] { "1.1" } },
                    { "config", new[] { "1.1" } },
                    { "flexitime", new[] { "1.0", "2.0" } },
                    { "oauth2", new[] { "1.0" } },
                    { "ping", new[] { "1.0" } },
                    { "timesheets", new[] { "1.0" } },
                    { "workschedule", new[] { "1.0" } },
                    { "extra", new[] { "1.0" } },
                    { "requests", new[] { "1.0" } }
                }
            };
            // A fresh entity is built on every call, so a caller that changes the dictionary does
            // not affect later calls.
            return about.ToTaskResult();
        }

        /// <summary>
        /// Gets the company name for the specified account.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        public Task<Result<string>> GetCompanyNameAsync(CancellationToken cancellationToken)
        {
            // The cast gives the null the string type, so it converts into a Result<string>
            // holding a null value. Callers get no company name rather than a failed result.
            return Task.FromResult<Result<string>>((string)null);
        }

        /// <summary>
        /// Gets the resource versions for a specified resource.
        /// </summary>
        /// <param name="resourceName">Name of resource</param>
        public Task<Result<AboutResourceEntity>> GetResourceVersionsAsync(string resourceName)
        {
            // resourceName is never read. Any name, including null, yields the same about entry
            // with versions 1.0 and 1.1.
            var resourceVersions = new AboutResourceEntity
            {
                Name = "about",
                ResourceVersions = new List<ResourceVersionEntity>
                {
                    new ResourceVersionEntity { VersionString = "1.0" },
                    new ResourceVersionEntity { VersionString = "1.1" }
                }
            };
            return resourceVersions.ToTaskResult();
        }
        #endregion
    }
}
