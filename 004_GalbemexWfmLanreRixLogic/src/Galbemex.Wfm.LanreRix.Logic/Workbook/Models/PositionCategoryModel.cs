/*
 * Immutable code and name pair, shaped like GroupModel. The parameterless constructor sets both
 * values to empty strings, and the other constructor stores its arguments as given.
 */
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Logic.Workbook.Models
{
    public sealed class PositionCategoryModel
    {
        public PositionCategoryModel()
        {
            Code = string.Empty;
            Name = string.Empty;
        }

        public PositionCategoryModel(string code, string name)
        {
            Code = code;
            Name = name;
        }

        public string Code { get; }

        public string Name { get; }
    }
}
