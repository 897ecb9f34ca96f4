/*
 * Immutable column descriptor: a key, a display name and a sort order, all set once by the
 * constructor with no validation.
 */
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Logic.Workbook.Models
{
    public sealed class ColumnModel
    {
        public ColumnModel(string columnKey, string name, int sortOrder)
        {
            ColumnKey = columnKey;
            Name = name;
            SortOrder = sortOrder;
        }

        public string ColumnKey { get; }

        public string Name { get; }

        public int SortOrder { get; }
    }
}
