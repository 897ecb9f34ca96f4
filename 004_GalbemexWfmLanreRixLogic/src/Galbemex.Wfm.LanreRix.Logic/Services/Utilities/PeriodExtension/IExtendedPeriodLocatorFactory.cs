/*
 * Builds an IExtendedPeriodLocator from a default start, a cache period and an extension span.
 */
using System;

namespace Galbemex.Wfm.LanreRix.Logic.Services.Utilities.PeriodExtension;

public interface IExtendedPeriodLocatorFactory
{
    IExtendedPeriodLocator Create(DateTime defaultStart, CachePeriod cachePeriod, TimeSpan periodExtension);
}
