/*
 * Holds fixed demo reference data in static arrays that every instance shares: two departments,
 * three absence groups, five absence codes and three children. Each instance also builds a
 * calendar that maps the keys 1 through 31 to demo scenarios. Static field initializers run in
 * textual order, so the absence groups exist before the absence codes look them up and call
 * CreateAbsenceProperties. The constructor picks its department and absence codes by array
 * position and passes them to scenario objects; ApprovedAbsenceRequestScenario rejects null
 * arguments, so a bad pick fails as soon as the service is constructed. The public properties are
 * typed as IEnumerable but return the static arrays themselves, so every instance and caller sees
 * the same objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.Demo.Scenarios;
using System.Collections;

namespace Galbemex.Wfm.LanreRix.Data.Common.Demo
{
    public sealed class DemoDataService : IDemoDataService
    {
        /// <summary>
        /// Only _Departments[0] is passed to scenarios by the constructor.
        /// </summary>
        private static readonly Department[] _Departments = new[]
        {
            new Department { Code = "2010", Name = "Sengepost 1", ShortName = "Post 1" },
            new Department { Code = "2020", Name = "Sengepost 2A", ShortName = "Post 2A" }
        };

        /// <summary>
        /// The group keys are constants so that the group array and the FirstOrDefault lookups
        /// below use one spelling. If they differed, a lookup would return null and leave the code
        /// without a group.
        /// </summary>
        private const string VacationAbsenceGroupCode = "VACATION";
        private const string SickAbsenceGroupCode = "SICK";
        private const string TimeOffAbsenceGroupCode = "TIMEOFF";

        /// <summary>
        /// Must stay declared above _AbsenceCodes: static initializers run top to bottom, and if
        /// this array were still null, the FirstOrDefault calls would throw ArgumentNullException
        /// during type initialization.
        /// </summary>
        private static readonly AbsenceCodeGroupEntity[] _AbsenceGroups = new[]
        {
            new AbsenceCodeGroupEntity { Key = VacationAbsenceGroupCode, Name = "Ferie", Type = "vacation" },
            new AbsenceCodeGroupEntity { Key = SickAbsenceGroupCode, Name = "Sykdom", Type = "sickness" },
            new AbsenceCodeGroupEntity { Key = TimeOffAbsenceGroupCode, Name = "Avspasering", Type = "timeOff" }
        };

        /// <summary>
        /// Order matters because the constructor takes entries by index: 0 is code 100, 1 is code
        /// 200, 2 is code 201 and 4 is code 300. Inserting or reordering entries silently changes
        /// which code each calendar entry receives.
        /// </summary>
        private static readonly AbsenceCodeEntity[] _AbsenceCodes = new[]
        {
            new AbsenceCodeEntity { 
                // Only this code sets DefaultDaysOfAbsence; the other codes leave it at its
                // default.
                Code = "100", 
                Name = "Ferie", 
                AllowRegisterComment = true,
                DefaultDaysOfAbsence = 5,
                AbsenceGroup = _AbsenceGroups.FirstOrDefault(ag => ag.Key == VacationAbsenceGroupCode),
                AbsenceProperties = null
            },
            new AbsenceCodeEntity { 
                Code = "200", 
                Name = "Sykemelding", 
                AllowRegisterHourAbsence = true,
                AbsenceGroup = _AbsenceGroups.FirstOrDefault(ag => ag.Key == SickAbsenceGroupCode),
                AbsenceProperties = null
            },
            new AbsenceCodeEntity { 
                Code = "201", 
                Name = "Egenmelding", 
                AbsenceGroup = _AbsenceGroups.FirstOrDefault(ag => ag.Key == SickAbsenceGroupCode),
                AbsenceProperties = CreateAbsenceProperties("201")
            },
            new AbsenceCodeEntity { 
                Code = "205", 
                Name = "Sykt barn", 
                AbsenceGroup = _AbsenceGroups.FirstOrDefault(ag => ag.Key == SickAbsenceGroupCode),
                AbsenceProperties = CreateAbsenceProperties("205"),
                ChildRequirement = new ChildRequirementEntity
                {
                    MaximumAge = 12,
                    MinimumAge = 1,
                    Type = "YearWithinCalendarYear"
                }
            },
            new AbsenceCodeEntity { 
                Code = "300", 
                Name = "Avspasering", 
                AllowRegisterHourAbsence = true,
                AllowRegisterComment = true,
                AbsenceGroup = _AbsenceGroups.FirstOrDefault(ag => ag.Key == TimeOffAbsenceGroupCode),
                AbsenceProperties = null
            }
        };

        /// <summary>
        /// Birthdates are fixed, so any age derived from them changes as the current date moves on.
        /// </summary>
        private static readonly ChildEntity[] _Children = new[]
        {
            new ChildEntity
            {
                Firstname = "Kari",
                Lastname = "Olsen",
                Birthdate= new DateTime(2021, 1, 1)
            },
            new ChildEntity
            {
                Firstname = "Ola",
                Lastname = "Olsen",
                Birthdate= new DateTime(2015, 5, 5)
            },
            new ChildEntity
            {
                Firstname = "Per",
                Lastname = "Olsen",
                Birthdate= new DateTime(2018, 10, 10)
            }
        };

        /// <summary>
        /// Builds the dynamic input fields for an absence code. Code "201" gets four fields, "205"
        /// gets the first two of those same fields, and any other code gets an empty list. It runs
        /// while _AbsenceCodes is initialized, so DateTime.Today is read once per type
        /// initialization, and the date defaults keep that day for the life of the process.
        /// </summary>
        private static List<AbsencePropertyEntity> CreateAbsenceProperties(string code)
        {
            // A new list on each call, so codes 201 and 205 never share a list instance.
            var dynamicProperties = new List<AbsencePropertyEntity>();
            if (code == "201")
            {
                // Keys are string identifiers that are not in display order; SortOrder 1 to 4
                // gives the order. For example, key "1" comes third.
                dynamicProperties.Add(new AbsencePropertyEntity
                {
                    Key = "4",
                    Label = "Motatt dato",
                    InputType = "Date",
                    DefaultValue = DateTime.Today,
                    SortOrder = 1,
                });
                dynamicProperties.Add(new AbsencePropertyEntity
                {
                    Key = "6",
                    Label = "Antall dager forventet fravær",
                    Description = "",
                    InputType = "Integer",
                    IsRequired = false,
                    SortOrder = 2,
                });
                // The only field marked required. Options holds its three allowed answers, and no
                // default value is given.
                dynamicProperties.Add(new AbsencePropertyEntity
                {
                    Key = "1",
                    Label = "Kan fraværet skyldes forhold på arbeidsplassen?",
                    Description = "",
                    InputType = "OptionSelect",
                    Options = new[] { "Ja", "Nei", "Vet ikke" }.ToList(),
                    DefaultValue = null,
                    IsRequired = true,
                    SortOrder = 3,
                });
                dynamicProperties.Add(new AbsencePropertyEntity
                {
                    Key = "3",
                    Label = "Ansatt kommentar",
                    Description = "Hvis fraværet skyldes forhold på arbeidsplassen, skriv inn kommentar.",
                    InputType = "MultiLineString",
                    IsRequired = false,
                    SortOrder = 4,
                });
            }
            else if (code == "205")
            {
                // Same key, label, input type and sort order as the first two "201" fields, but
                // built as separate objects.
                dynamicProperties.Add(new AbsencePropertyEntity
                {
                    Key = "4",
                    Label = "Motatt dato",
                    InputType = "Date",
                    DefaultValue = DateTime.Today,
                    SortOrder = 1,
                });
                dynamicProperties.Add(new AbsencePropertyEntity
                {
                    Key = "6",
                    Label = "Antall dager forventet fravær",
                    Description = "",
                    InputType = "Integer",
                    IsRequired = false,
                    SortOrder = 2,
                });
            }
            return dynamicProperties;
        }

        /// <summary>
        /// Builds Calendar from the shared static data. Each key gets its own scenario instance,
        /// even where the type and arguments repeat.
        /// </summary>
        public DemoDataService()
        {
            var dep = _Departments[0];
            // With the current array order, these resolve to codes 100, 200, 201 and 300.
            var vacationAbsenceCode = _AbsenceCodes[0];
            var sicknessAbsenceCode = _AbsenceCodes[1];
            var absenceApprovablePopup = _AbsenceCodes[2];
            var absenceWithHourRegistration = _AbsenceCodes[4];

            // Keys run from 1 through 31 with no gaps, so reading any other key through the
            // indexer throws KeyNotFoundException. Keys 6, 13, 19, 23, 26, 30 and 31 hold an
            // EmptyDemoScenario, and key 27 uses ScenarioCollection to put a day shift and a night
            // shift under one key.
            Calendar = new Dictionary<Int32, IDemoScenario>
            {
                [1] = new SingleDayShiftScenario(dep, showWholeDayAsShift: true),
                [2] = new SingleDayShiftScenario(dep, showWholeDayAsShift: false),
                [3] = new SingleDayMultipleShiftScenarioWithAbsenceOnOneShift(dep, absenceWithHourRegistration),
                [4] = new OnCallShiftWithCalloutRegistrationsScenario(dep),
                [5] = new OnCallShiftWithCalloutRequestsScenario(dep),
                [6] = new EmptyDemoScenario(),
                [7] = new SingleNightShiftScenario(dep),
                [8] = new SingleNightShiftScenario(dep),
                [9] = new SingleNightShiftScenario(dep),
                [10] = new ApprovedAbsenceRequestScenario(dep, sicknessAbsenceCode),
                [11] = new SingleEveningShiftScenario(dep),
                [12] = new ExtraRequestScenario(dep),
                [13] = new EmptyDemoScenario(),
                [14] = new SingleDayShiftScenario(dep, showWholeDayAsShift: true),
                [15] = new SingleDayShiftWithHourAbsenceScenario(dep, absenceApprovablePopup, 8, 16, 10, 12),
                [16] = new SingleDayShiftScenario(dep, showWholeDayAsShift: true),
                [17] = new SingleOnCallShiftScenario(dep),
                [18] = new SingleOnCallShiftScenario(dep),
                [19] = new EmptyDemoScenario(),
                [20] = new SingleNightShiftScenario(dep),
                [21] = new SingleNightShiftWithAbsenceRequestScenario(dep, sicknessAbsenceCode),
                [22] = new SingleNightShiftScenario(dep),
                [23] = new EmptyDemoScenario(),
                [24] = new SingleEveningShiftScenario(dep),
                [25] = new SingleEveningShiftScenario(dep),
                [26] = new EmptyDemoScenario(),
                [27] = new ScenarioCollection(
                    new SingleDayShiftScenario(dep, showWholeDayAsShift: true),
                    new SingleNightShiftScenario(dep)),
                [28] = new SingleDayShiftWithHourAbsenceScenario(dep, absenceWithHourRegistration, 8, 12, 12, 16),
                [29] = new FullDayAbsenceScenario(dep, vacationAbsenceCode, 3),
                [30] = new EmptyDemoScenario(),
                [31] = new EmptyDemoScenario()
            };
        }

        /// <summary>
        /// Get-only and assigned once in the constructor, but the dictionary itself is mutable, so
        /// callers can add or replace entries on this instance.
        /// </summary>
        public Dictionary<Int32, IDemoScenario> Calendar { get; }

        // Departments.
        public IEnumerable<Department> Departments => _Departments;

        // AbsenceCode
        public IEnumerable<AbsenceCodeGroupEntity> AbsenceGroups => _AbsenceGroups;
        public IEnumerable<AbsenceCodeEntity> AbsenceCodes => _AbsenceCodes;

        // Children.
        public IEnumerable<ChildEntity> Children => _Children;
    }
}
