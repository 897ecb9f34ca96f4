/*
 * Describes a column by key and name, with a SortOrder that may be null.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Workbook.Entities.V1;

public sealed class ColumnEntity
{
    public string ColumnKey { get; set; }

    public string Name { get; set; }

    public int? SortOrder { get; set; }
}
