/*
 * Pairs a dimension label with its value, as plain data.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.HourList.Entities;

public sealed class DimensionEntity
{
    public string Label { get; set; }
    public string Value { get; set; }
}
