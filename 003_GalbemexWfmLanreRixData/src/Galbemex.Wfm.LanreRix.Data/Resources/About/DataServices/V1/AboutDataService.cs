namespace Galbemex.Wfm.LanreRix.Data.Resources.About.DataServices.V1
{
    using global::System;
    using Common.Factories;
    using global::System.Collections.Generic;
    using global::System.Text;

    /// <summary>
    /// About data service.
    /// </summary>
    public sealed class AboutDataService : AboutDataServiceBase, IAboutDataService
    {
        /// <summary>
        /// Gets the version.
        /// </summary>
        protected override string Version
        {
            // Differs from the v1.1 service only in this value and the company-name call. Both
            // classes share the same name and base class, so they are told apart by namespace and
            // by this string.
            get { return "v1"; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutDataService"/> class.
        /// </summary>
        /// <param name="dataServiceFactory">The data service factory.</param>
        public AboutDataService(IAppDataServiceFactory dataServiceFactory) : base(dataServiceFactory)
        {
        }
    }
}
