/*
 * Serves a fixed, in-memory set of demo accounting items through both hour-list data service
 * interfaces, wrapping every answer with ToTaskResult instead of calling any backend.
 * GetAccountingItems builds the set once through GetDemoData and keeps it in a static field shared
 * by all instances. The get, sign and unsign methods look items up by key in that same field and
 * change those objects in place, so signing changes are visible to later reads. These lookup
 * methods never fill the field themselves, so they rely on GetAccountingItems having run first.
 * All dates are computed relative to today when the set is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common.ExtensionMethods;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.HourList.DataServices.V1._1;
using Galbemex.Wfm.LanreRix.Data.Resources.HourList.Entities;
using Galbemex.Wfm.LanreRix.Core.ExtensionMethods;
using System.Threading;
using LanguageExt.Common;

namespace Galbemex.Wfm.LanreRix.Data.Resources.HourList.DataServices.Demo
{
    /// <summary>
    /// Both interfaces are met by the same members, so either version gets identical demo
    /// behaviour.
    /// </summary>
    public sealed class HourListDataService : IHourListDataService, V1._1.IHourListDataService
    {
        /// <summary>
        /// Static, so the built items and any signature changes persist across service instances
        /// for the life of the process.
        /// </summary>
        private static IEnumerable<AccountingItemEntity> _DemoData;

        /// <inheritdoc />
        public Task<Result<IEnumerable<AccountingItemEntity>>> GetAccountingItems(bool includeExported, CancellationToken cancellationToken)
        {
            // This is the only place the demo set is built; the first call fixes the keys and the
            // dates for every later call.
            if (_DemoData == null)
            {
                _DemoData = GetDemoData();
            }

            // Keeps items that have at least one unexported detail. An item whose details are all
            // exported is dropped, and so is an item with no details, because All is true on an
            // empty sequence.
            if (!includeExported)
            {
                return _DemoData.Where(data => !data.Details.All(detail => detail.Exported)).ToTaskResult();
            }
            return _DemoData.ToTaskResult();
        }

        /// <inheritdoc />
        public Task<Result<AccountingItemEntity>> GetAccountingItem(string accountingItemKey, CancellationToken cancellationToken)
        {
            // Yields the first item with a matching key, or null when none matches, still wrapped
            // as a result.
            return _DemoData.NotNull().FirstOrDefault(
                    i => i.Key == accountingItemKey).ToTaskResult();
        }

        /// <inheritdoc />
        public Task<Result<string>> SignAccountingItem(string accountingItemKey, CancellationToken cancellationToken)
        {
            // An unknown key leaves everything unchanged and still ends in the same empty-string
            // result.
            var accountingItem = _DemoData.NotNull().FirstOrDefault(
                    i => i.Key == accountingItemKey);
            if (accountingItem != null)
            {
                // The signature is a fixed name plus today's date; for example, on 14 March 2025
                // it reads "Gjest 03.14.25".
                accountingItem.EmployeeSignature = $"Gjest {DateTime.Today:MM.dd.yy}";
                // Set even when some details are exported, unlike CreateDemoItem, which withholds
                // the flag in that case.
                accountingItem.IsFullySignedByEmployee = true;
            }

            return string.Empty.ToTaskResult();
        }

        /// <inheritdoc />
        public Task<Result<string>> UnsignAccountingItem(string accountingItemKey, CancellationToken cancellationToken)
        {
            var accountingItem = _DemoData.NotNull().FirstOrDefault(
                    i => i.Key == accountingItemKey);
            if (accountingItem != null)
            {
                // The signature text survives when any detail is exported; only the fully-signed
                // flag is always cleared.
                if (!accountingItem.Details.Any(i => i.Exported))
                {
                    accountingItem.EmployeeSignature = null;
                }

                accountingItem.IsFullySignedByEmployee = false;
            }

            return string.Empty.ToTaskResult();
        }

        /// <summary>
        /// Maps a demo day index to a date: D(0,22) is twenty days before today at 22:00, D(1,7) is
        /// nineteen days before at 07:00, and D(20,8) is today at 08:00.
        /// </summary>
        private DateTime D(int days, int hours) => DateTime.Today.AddDays(days - 20).AddHours(hours);

        /// <summary>
        /// Builds eleven items in order, spread across the twenty days before today and a few days
        /// after.
        /// </summary>
        private IEnumerable<AccountingItemEntity> GetDemoData()
        {
            var result = new List<AccountingItemEntity>();
            // Item-level exported is true here, but IsFullySignedByEmployee comes out true because
            // it only checks each detail's own Exported value, which this detail leaves unset; the
            // detail itself still ends up exported through the fallback.
            result.Add(CreateDemoItem(
                "Helligdag- og timelønnsberegning", 
                "Tillegg fra arbeidsplan", 
                false, 
                true, 
                "N", 
                D(0,22), 
                D(1,7), 
                "Ortopedisk avdeling", 
                "", 
                $"Gjest {DateTime.Today.AddDays(-10):MM.dd.yy}",
                new AccountingData("Helligdagstillegg fast","430",2, $"Ola {DateTime.Today.AddDays(-2):MM.dd.yy}", $"Kari {DateTime.Today.AddDays(-2):MM.dd.yy}", "")));
            result.Add(CreateDemoItem(
                "Helligdag- og timelønnsberegning",
                "Tillegg fra arbeidsplan",
                false,
                true,
                "N",
                D(1, 22),
                D(2, 7),
                "Ortopedisk avdeling",
                "",
                $"Gjest {DateTime.Today.AddDays(-10):MM.dd.yy}",
                new AccountingData("Helligdagstillegg fast", "430", 2, $"Ola {DateTime.Today.AddDays(-2):MM.dd.yy}", $"Kari {DateTime.Today.AddDays(-2):MM.dd.yy}", "")));
            result.Add(CreateDemoItem(
                "Helligdag- og timelønnsberegning",
                "Tillegg fra arbeidsplan",
                false,
                false,
                "N",
                D(2, 22),
                D(3, 7),
                "Ortopedisk avdeling",
                "",
                $"Gjest {DateTime.Today.AddDays(-10):MM.dd.yy}",
                new AccountingData("Helligdagstillegg fast", "430", 2, $"Ola {DateTime.Today.AddDays(-2):MM.dd.yy}", $"Kari {DateTime.Today.AddDays(-2):MM.dd.yy}", "")));
            
            // A negative amount (-9) is passed through unchanged to the detail.
            result.Add(CreateDemoItem(
                    "Fravær", 
                    "Permisjon uten lønn", 
                    true, 
                    false, 
                    "N", 
                    D(3, 22),
                    D(4, 7),
                    "Ortopedisk avdeling",
                    "",
                    null,
                    new AccountingData("Timelønn","200", -9)));

            result.Add(CreateDemoItem(
                    "Ekstravakt",
                    "Diverse",
                    true,
                    false,
                    "D",
                    D(5, 8),
                    D(5, 16),
                    "Ortopedisk avdeling",
                    "Vakten er tilbakeført fra fravær",
                    null,
                    new AccountingData("Timelønn", "200", 8)));

            // Two details on one item; only the second carries a comment.
            result.Add(CreateDemoItem(
                "Bytte - lønnsberegning",
                "Bytte",
                true,
                false,
                "D",
                D(8, 15),
                D(9, 23),
                "Ortopedisk avdeling",
                "",
                null,
                new AccountingData("Timelønn", "200", 8),
                new AccountingData("Kveld/Nattillegg", "410b", 6, comment: "Dette er en kommentar for kveld/nattillegg")));


            result.Add(CreateDemoItem(
                "Fravær",
                "Permisjon uten lønn",
                true,
                false,
                "N",
                D(11, 22),
                D(11, 7),
                "Ortopedisk avdeling",
                "",
                null,
                new AccountingData("Timelønn", "200", -9)));

            result.Add(CreateDemoItem(
                "Overtid i forkant av vakt",
                "Ferievikar",
                true,
                false,
                "D66",
                D(20, 8),
                D(20, 16),
                "Ortopedisk avdeling",
                "",
                null,
                new AccountingData("Overtid 100%", "310", 8)));

            result.Add(CreateDemoItem(
                "Ekstravakt",
                "Diverse",
                true,
                false,
                "D",
                D(21, 8),
                D(21, 16),
                "Ortopedisk avdeling",
                "Vakten er tilbakeført fra fravær", 
                null,
                new AccountingData("Timelønn", "200", 8)));

            result.Add(CreateDemoItem(
                "Ekstravakt",
                "Diverse",
                true,
                false,
                "D",
                D(22, 8),
                D(22, 16),
                "Ortopedisk avdeling",
                "Vakten er tilbakeført fra fravær",
                null,
                new AccountingData("Timelønn", "200", 8, comment: "Dette er en kommentar"),
                new AccountingData("Ekstratillegg", "209", 2, comment: "Dette er enda en kommentar"),
                new AccountingData("Helligdagstillegg", "211b", 2)));

            // The only item mixing details that leave Exported unset with a detail passed an
            // explicit trailing flag, so its fully-signed state depends on that per-detail value
            // rather than on the item-level false.
            result.Add(CreateDemoItem(
                "Ekstravakt",
                "Diverse",
                true,
                false,
                "D",
                D(23, 8),
                D(23, 16),
                "Ortopedisk avdeling",
                "Vakten er tilbakeført fra fravær",
                $"Gjest {DateTime.Today.AddDays(-10):MM.dd.yy}",
                new AccountingData("Timelønn", "200", 8), 
                new AccountingData("Timelønn", "200", 
                    -4, 
                    $"Ola {DateTime.Today.AddDays(-2):MM.dd.yy}", 
                    $"Kari {DateTime.Today.AddDays(-2):MM.dd.yy}", 
                    "Den er grei", true)));

            return result;
        }

        /// <summary>
        /// Each call makes a new Guid key, so keys differ between process runs. Reason code, status
        /// code and department code are fixed, and only their names vary.
        /// </summary>
        public AccountingItemEntity CreateDemoItem(string status, string reason, bool allowSigning, bool exported, string shiftCode, 
            DateTime start, DateTime end, string department, string comment, string empSign, params AccountingData[] accountingItems)
        {
            // IsFullySignedByEmployee needs a non-blank signature and no detail whose own Exported
            // is true; the item-level exported argument is not considered for it.
            var accountingItemEntity = new AccountingItemEntity
            {
                Key = Guid.NewGuid().ToString(),
                ShiftCode = shiftCode,
                Start = start,
                End = end,
                Reason = new ReasonCodeEntity { Code = "D", Name = reason },
                Status = new StatusCodeEntity { Code = "40", Name = status },
                Department = new Data.Common.Entities.Department { Code = "1030", Name = department, ShortName = "" },
                Comments = string.IsNullOrEmpty(comment) ? new List<CommentEntity>() : new List<CommentEntity>
                {
                    new()
                    {
                        // Only a non-empty comment produces a single Remark entry; otherwise
                        // Comments is an empty list, never null.
                        Code = "Remark", 
                        Comment = comment, 
                    }
                },
                EmployeeSignature = empSign,
                IsFullySignedByEmployee = !string.IsNullOrWhiteSpace(empSign) && !accountingItems.Any(i => i.Exported.GetValueOrDefault()),
                AllowSigning = allowSigning
            };

            var accountings = new List<AccountingItemDetailEntity>();

            foreach (var accountingItem in accountingItems)
            {
                // Each detail gets zero, one or two signatures, coded Leader1 and Leader2, added
                // only for non-empty values.
                var signs = new List<SignatureEntity>();
                if (!string.IsNullOrEmpty(accountingItem.Sign1))
                {
                    signs.Add(new SignatureEntity() { Code = "Leader1", Signature = accountingItem.Sign1 });
                }
                if (!string.IsNullOrEmpty(accountingItem.Sign2))
                {
                    signs.Add(new SignatureEntity() { Code = "Leader2", Signature = accountingItem.Sign2 });
                }

                // A detail whose Exported is null takes the item-level exported argument, while an
                // explicit value overrides it.
                accountings.Add(new AccountingItemDetailEntity()
                {
                    Amount = accountingItem.Amount,
                    CostType = new CostTypeEntity() { Name = accountingItem.CostTypeName, Code = accountingItem.CostTypeCode },
                    Signatures = signs,
                    Exported = accountingItem.Exported.GetValueOrDefault(exported),
                    IgnoreTransferPay = false,
                    Comment = accountingItem.Comment
                });
            }

            // Details are attached only after the entity is built, so Details is empty but not
            // null when no AccountingData is passed.
            accountingItemEntity.Details = accountings;

            return accountingItemEntity;
        }
    }
}
