/*
 * Builds an EventDateTime holding only the date for all-day events, with the time of day dropped,
 * and only the full timestamp otherwise.
 */
using System;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;

namespace Galbemex.Wfm.LanreRix.Logic.Common.Factories
{
    internal sealed class EventDateTimeFactory : IEventDateTimeFactory
    {
        public EventDateTime Create(DateTime dateTime, bool isAllDayEvent)
        {
            var result = new EventDateTime
            {
                Date = isAllDayEvent ? dateTime.Date : null,
                DateTime = isAllDayEvent ? null : dateTime,
            };

            return result;
        }
    }
}
