/*
 * Holds one category's status, comment and contacted flag inside an AvailabilityEntity's
 * PerCategory list.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Workbook.Entities.V1;

public sealed class PerCategoryEntity
{
    public string Category { get; set; }

    public string Status { get; set; }

    public string Comment { get; set; }

    public bool IsContacted { get; set; }
}
