/*
 * Builds one absence-request event for a fixed department, absence code and time range. The
 * constructor stores these values, and CreateScenario turns them into the event.
 */
using System;
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Common.Demo.Scenarios
{
    sealed class AbsenceRequestScenario : DemoScenarioBase
    {
        private readonly Department _Department;
        private readonly AbsenceCodeEntity _AbsenceCode;
        private readonly EventDateTime _Start;
        private readonly EventDateTime _End;
        private readonly string _ShiftKey;

        /// <summary>
        /// Department and absence code must be non-null or ArgumentNullException is thrown; start
        /// and end are not checked against each other, and shiftKey may stay null.
        /// </summary>
        public AbsenceRequestScenario(Department department, AbsenceCodeEntity absenceCode, EventDateTime start, EventDateTime end, string shiftKey = null)
        {
            _Department = department ?? throw new ArgumentNullException(nameof(department));
            _AbsenceCode = absenceCode ?? throw new ArgumentNullException(nameof(absenceCode));
            _Start = start;
            _End = end;
            _ShiftKey = shiftKey;
        }

        /// <summary>
        /// The dateTime argument is ignored, and the iterator yields exactly one event, calling
        /// CreateAbsenceRequest again on each enumeration.
        /// </summary>
        public override IEnumerable<Common.Entities.V2.EventEntity> CreateScenario(DateTime dateTime)
        {
            yield return CreateAbsenceRequest(_Department, _AbsenceCode, _Start, _End, _ShiftKey);
        }
    }
}
