/*
 * Yields one approved absence request for the given absence code in one department, with no shift
 * attached.
 */
using System;
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Common.Demo.Scenarios
{
    sealed class ApprovedAbsenceRequestScenario : DemoScenarioBase
    {
        private readonly Department _Department;
        private readonly AbsenceCodeEntity _AbsenceCode;

        public ApprovedAbsenceRequestScenario(Department department, AbsenceCodeEntity absenceCode)
        {
            // These null checks run immediately, unlike CreateScenario, which is an iterator and
            // does no work until it is enumerated.
            _Department = department ?? throw new ArgumentNullException(nameof(department));
            _AbsenceCode = absenceCode ?? throw new ArgumentNullException(nameof(absenceCode));
        }

        public override IEnumerable<Common.Entities.V2.EventEntity> CreateScenario(DateTime dateTime)
        {
            // The times are offsets from dateTime, so only a midnight input gives 08:00 to 12:00.
            var start = dateTime.AddHours(8); // 08:00
            var end = dateTime.AddHours(12); // 12:00
            yield return CreateApprovedAbsenceRequest(_Department, _AbsenceCode, new EventDateTime { DateTime = start }, new EventDateTime { DateTime = end }, shift: null);
        }
    }
}
