namespace Galbemex.Wfm.LanreRix.Data.Resources.About.DataServices.V1._1
{
    using Common;
    using Common.Factories;
    using LanguageExt.Common;
    using System.Threading;
    using System.Threading.Tasks;
    #pragma warning disable

    /// <summary>
    /// About data service.
    /// </summary>
    public sealed class AboutDataService : AboutDataServiceBase, IAboutDataService
    {
        /// <summary>
        /// Gets the version.
        /// </summary>
        protected override string Version => "v1.1";

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutDataService"/> class.
        /// </summary>
        /// <param name="dataServiceFactory">The data service factory.</param>
        public AboutDataService(IAppDataServiceFactory dataServiceFactory) : base(dataServiceFactory)
        {
        }

        /// <summary>
        /// Gets the company name for the specified account.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        public Task<Result<string>> GetCompanyNameAsync(CancellationToken cancellationToken)
        {
            // The route takes its version segment from Version, giving
            // "api/v1.1/about/companyName". Changing Version therefore changes the requested path
            // too. The cancellation token is passed straight through to GetAsync.
            return GetAsync<string>($"api/{Version}/about/companyName", cancellationToken);
        }
    }
}
