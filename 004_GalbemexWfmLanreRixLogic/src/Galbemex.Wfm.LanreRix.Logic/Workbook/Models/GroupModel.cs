/*
 * Immutable code and name pair. The parameterless constructor gives empty strings instead of
 * nulls.
 */
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Logic.Workbook.Models
{
    public sealed class GroupModel
    {
        public GroupModel()
        {
            Code = string.Empty;
            Name = string.Empty;
        }

        /// <summary>
        /// Stores the arguments as given, so nulls pass straight through.
        /// </summary>
        public GroupModel(string code, string name)
        {
            Code = code;
            Name = name;
        }

        public string Code { get; }

        public string Name { get; }
    }
}
