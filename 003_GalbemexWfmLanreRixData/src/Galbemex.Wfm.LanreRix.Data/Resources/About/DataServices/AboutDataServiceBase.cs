namespace Galbemex.Wfm.LanreRix.Data.Resources.About.DataServices
{
    using Common;
    using Common.Factories;
    using Entities;
    using LanguageExt.Common;
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    #pragma warning disable

    /// <summary>
    /// About data service base.
    /// </summary>
    public abstract class AboutDataServiceBase : AppDataServiceBase
    {
        /// <summary>
        /// Gets the version.
        /// </summary>
        protected abstract string Version { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutDataServiceBase"/> class.
        /// </summary>
        /// <param name="dataServiceFactory">The data service factory.</param>
        protected AboutDataServiceBase(IAppDataServiceFactory dataServiceFactory) : base(dataServiceFactory)
        {
        }

        /// <summary>
        /// Gets the about information.
        /// </summary>
        public Task<Result<AboutEntity>> GetAboutAsync()
        {
            return GetAsync<AboutEntity>($"api/{Version}/about", CancellationToken.None);
        }

        /// <summary>
        /// Gets the resource versions for a specified resource.
        /// </summary>
        /// <param name="resourceName">Name of resource</param>
        public Task<Result<AboutResourceEntity>> GetResourceVersionsAsync(string resourceName)
        {
            return GetAsync<AboutResourceEntity>($"api/{Version}/about/{resourceName}", CancellationToken.None);
        }
    }
}
