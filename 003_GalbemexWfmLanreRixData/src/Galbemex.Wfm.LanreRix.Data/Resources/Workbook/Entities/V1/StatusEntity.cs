/*
 * Gives a status code with a short label and a full label.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Workbook.Entities.V1;

public sealed class StatusEntity
{
    public string Code { get; set; }

    public string ShortLabel { get; set; }

    public string Label { get; set; }
}
