/*
 * Contract that builds an EventDateTime from a DateTime and an all-day flag.
 */
using System;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;

namespace Galbemex.Wfm.LanreRix.Logic.Common.Factories
{
    public interface IEventDateTimeFactory
    {
        EventDateTime Create(DateTime dateTime, bool isAllDayEvent);
    }
}
