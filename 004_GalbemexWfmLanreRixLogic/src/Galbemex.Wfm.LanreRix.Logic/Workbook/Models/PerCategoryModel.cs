/*
 * Immutable per-category entry nested in AvailabilityModel. It holds a category, a status, a
 * comment and a contacted flag exactly as passed in.
 */
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Logic.Workbook.Models
{
    public sealed class PerCategoryModel
    {
        public PerCategoryModel(string category, string status, string comment, bool isContacted)
        {
            Category = category;
            Status = status;
            Comment = comment;
            IsContacted = isContacted;
        }

        public string Category { get; }

        public string Status { get; }

        public string Comment { get; }


        public bool IsContacted { get; }
    }
}
