/*
 * Answers every extra-shift call from fixed in-memory data, with no network access, and implements
 * both the unversioned and the V1 interface. Each method builds its entities inline and wraps them
 * with ToTaskResult. Department codes, filter keys and request fields passed in are ignored; only
 * GetExtraRequestAsync reads its key argument. Nothing is stored between calls, so create, edit
 * and delete leave later reads unchanged. The keys are cross-linked: shift codes point at category
 * keys, and the single request refers to department 2010, overtime code 2, shift code 77 and
 * category 66.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Common.ExtensionMethods;
using Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Extra.DataServices.Demo;

public sealed class ExtraDataService : IExtraDataService, V1.IExtraDataService
{
    /// <summary>
    /// Returns the same two departments on every call; they differ only in code, names and
    /// ProjectVisibility.
    /// </summary>
    public Task<Result<IEnumerable<ExtraDepartmentEntity>>> GetExtraDepartmentsAsync(CancellationToken cancellationToken) =>
        (new ExtraDepartmentEntity[]
        {
            new()
            {
                Code = "2010",
                Name = "Sengepost 1",
                ShortName = "Post 1",
                DisplayName = "2010 - Sengepost 1",
                ProjectVisibility = "notused"
            },
            new()
            {
                Code = "2020",
                Name = "Sengepost 2A",
                ShortName = "Post 2A",
                DisplayName = "2020 - Sengepost 2A",
                ProjectVisibility = "optional"
            }
        }
        .AsEnumerable()).ToTaskResult();

    /// <summary>
    /// Both filters are ignored, so every department gets overtime codes with keys "1" and "2".
    /// </summary>
    public Task<Result<IEnumerable<ExtraOvertimeCodeEntity>>> GetExtraOvertimeCodesAsync(String departmentCode, String overtimeCodeKey, CancellationToken cancellationToken) =>
        (new ExtraOvertimeCodeEntity[]
        {
            new() { Code = "F", Name = "Ferie", Key = "1" },
            new() { Code = "V", Name = "Vikar", Key = "2" }
        }
        .AsEnumerable()).ToTaskResult();

    /// <summary>
    /// Category keys 66, 44 and 55 are the values that the shift codes below use as CategoryKey.
    /// </summary>
    public Task<Result<IEnumerable<ExtraShiftCategoryEntity>>> GetExtraShiftCategoriesAsync(String departmentCode, String shiftCategoryKey, CancellationToken cancellationToken) =>
        (new ExtraShiftCategoryEntity[]
        {
            new()
            {
                Key = "66",
                Name = "Dagvakt",
                AllowOverlap = true,
                Factor = 1
            },
            new()
            {
                Key = "44",
                Name = "Aftenvakt",
                AllowOverlap = false,
                Factor = 1
            },
            new()
            {
                Key = "55",
                Name = "Nattvakt",
                AllowOverlap = false,
                Factor = 1
            }
        }
        .AsEnumerable()).ToTaskResult();

    public Task<Result<IEnumerable<ExtraShiftCodeEntity>>> GetExtraShiftCodesAsync(String departmentCode, String shiftCodeKey, CancellationToken cancellationToken) =>
        (new ExtraShiftCodeEntity[]
        {
            new()
            {
                // Times sit on the fixed base date 1899-12-30, so only the time of day varies
                // between codes. N3 has a ToTime of 07:00, earlier than its FromTime of 15:00, so
                // subtracting the two DateTime values directly gives minus 8 hours.
                Key = "77",
                Code = "D",
                Factor = 1,
                AllowUseOnHoliday = true,
                CategoryKey = "66",
                Description = "Vanlig dagvakt",
                ExcludedWeekDays = null,
                FromTime = new DateTime(1899, 12, 30, 8, 0, 0),
                PauseHours = 0.5,
                ToTime = new DateTime(1899, 12, 30, 16, 0, 0),
                WorkingHoursPerDay = new Dictionary<String, Double?>()
            },
            new()
            {
                Key = "99",
                Code = "A2",
                Factor = 1,
                AllowUseOnHoliday = true,
                CategoryKey = "44",
                Description = "Kveld",
                ExcludedWeekDays = null,
                FromTime = new DateTime(1899, 12, 30, 15, 0, 0),
                PauseHours = 1,
                ToTime = new DateTime(1899, 12, 30, 23, 0, 0),
                WorkingHoursPerDay = new Dictionary<String, Double?>()
            },
            new()
            {
                Key = "88",
                Code = "N3",
                Factor = 1,
                AllowUseOnHoliday = true,
                CategoryKey = "55",
                Description = "Natt",
                ExcludedWeekDays = null,
                FromTime = new DateTime(1899, 12, 30, 15, 0, 0),
                PauseHours = 1,
                ToTime = new DateTime(1899, 12, 30, 7, 0, 0),
                WorkingHoursPerDay = new Dictionary<String, Double?>()
            }
        }
        .AsEnumerable()).ToTaskResult();

    /// <summary>
    /// Projects reuse the overtime-code shape; their keys 3 and 4 do not collide with the overtime
    /// keys 1 and 2.
    /// </summary>
    public Task<Result<IEnumerable<ExtraOvertimeCodeEntity>>> GetExtraProjectsAsync(String departmentCode, String evertimeCodeKey, CancellationToken cancellationToken) =>
        (new ExtraOvertimeCodeEntity[]
        {
            new() { Code = "P1", Name = "Prosjekt 1", Key = "3" },
            new() { Code = "P2", Name = "Prosjekt 2", Key = "4" }
        }
        .AsEnumerable()).ToTaskResult();

    /// <summary>
    /// Returns a null entity wrapped in a result and keeps nothing.
    /// </summary>
    public Task<Result<ExtraRequestEntity>> CreateExtraRequest(
        String departmentCode,
        String overtimeCodeKey,
        DateTime date,
        String shiftCodeKey,
        DateTime? fromTime,
        DateTime? toTime,
        DateTime? pauseFromTime,
        Double? pauseHours,
        String shiftCategoryKey,
        String comment,
        Double compandingHours,
        String projectKey,
        CancellationToken cancellationToken) => ((ExtraRequestEntity) null).ToTaskResult();

    /// <summary>
    /// Like create, yields a null entity.
    /// </summary>
    public Task<Result<ExtraRequestEntity>> EditExtraRequest(
            String key,
            String departmentCode,
            String overtimeCodeKey,
            DateTime date,
            String shiftCodeKey,
            DateTime? fromTime,
            DateTime? toTime,
            DateTime? pauseFromTime,
            Double? pauseHours,
            String shiftCategoryKey,
            String comment,
            Double compandingHours,
            String projectKey,
            CancellationToken cancellationToken) => ((ExtraRequestEntity) null).ToTaskResult();

    /// <summary>
    /// Reports true whatever key is given.
    /// </summary>
    public Task<Result<Boolean>> DeleteExtraRequestAsync(String key, CancellationToken cancellationToken) => true.ToTaskResult();

    /// <summary>
    /// The key must contain a '|', and the text after the first '|' must parse with
    /// Convert.ToDateTime under the current culture. A null key, a missing separator or an
    /// unparsable date throws while the entity is built, before ToTaskResult runs. A key such as
    /// "x|&lt;date&gt;" gives that date at midnight, while all other fields are fixed values.
    /// </summary>
    public Task<Result<ExtraRequestEntity>> GetExtraRequestAsync(String key, CancellationToken cancellationToken) =>
        new ExtraRequestEntity
        {
            Key = key,
            Date = Convert.ToDateTime(key.Split("|".ToCharArray())[1]).Date,
            DepartmentCode = "2010",
            OvertimeCodeKey = "2",
            ShiftCodeKey = "77",
            CompandingHours = 3,
            ShiftCategoryKey = "66",
            FromTime = new DateTime(1899, 12, 30, 8, 0, 0),
            ToTime = new DateTime(1899, 12, 30, 16, 0, 0),
            Comment = "Jobbet ekstra denne dagen"
        }.ToTaskResult();
}
