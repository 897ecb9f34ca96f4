/*
 * Immutable label and value pair; the constructor takes label first, so positional calls must
 * follow that order.
 */
namespace Galbemex.Wfm.LanreRix.Logic.HourList.Models
{
    public sealed class DimensionModel
    {
        public DimensionModel(string label, string value)
        {
            Label = label ?? throw new ArgumentNullException(nameof(label));
            Value = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string Label { get; }
        public string Value { get; }
    }
}
