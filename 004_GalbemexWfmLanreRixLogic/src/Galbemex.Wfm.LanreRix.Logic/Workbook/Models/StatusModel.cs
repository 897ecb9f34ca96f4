/*
 * Immutable status descriptor that pairs a code with a short label and a full label, each stored
 * exactly as passed to the constructor.
 */
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Logic.Workbook.Models
{
    public sealed class StatusModel
    {
        public StatusModel(string code, string shortLabel, string label)
        {
            Code = code;
            ShortLabel = shortLabel;
            Label = label;
        }

        public string Code { get; }

        public string ShortLabel { get; }

        public string Label { get; }
    }
}
