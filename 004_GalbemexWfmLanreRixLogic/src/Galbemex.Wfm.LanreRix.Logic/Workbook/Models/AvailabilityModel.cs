/*
 * Immutable availability record for one date. The constructor stores its arguments unchanged and
 * exposes them through get-only properties.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Logic.Workbook.Models
{
    public sealed class AvailabilityModel
    {
        public AvailabilityModel(DateTime date, string status, string type, bool isContacted,
            List<PerCategoryModel> perCategory)
        {
            Date = date;
            Status = status;
            Type = type;
            IsContacted = isContacted;
            PerCategory = perCategory;
        }

        public DateTime Date { get; }

        public string Status { get; }

        public string Type { get; }

        public bool IsContacted { get; }

        /// <summary>
        /// Keeps the caller's list reference as it is. The list is not copied and is not checked
        /// for null.
        /// </summary>
        public List<PerCategoryModel> PerCategory { get; }
    }
}
