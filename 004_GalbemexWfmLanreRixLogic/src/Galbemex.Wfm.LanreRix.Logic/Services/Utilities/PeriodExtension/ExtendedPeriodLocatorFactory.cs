namespace Galbemex.Wfm.LanreRix.Logic.Services.Utilities.PeriodExtension
{
    using System;

    /// <summary>
    ///     Provides a method to create an <see cref="IExtendedPeriodLocator"/>.
    /// </summary>
    public sealed class ExtendedPeriodLocatorFactory : IExtendedPeriodLocatorFactory
    {
        /// <inheritdoc />
        public IExtendedPeriodLocator Create(DateTime defaultStart, CachePeriod cachePeriod, TimeSpan periodExtension)
        {
            // The locator depends only on periodExtension, and each call returns a new instance.
            return new ExtendedPeriodLocator(periodExtension);
        }
    }
}
