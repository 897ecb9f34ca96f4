/*
 * Immutable absence code group whose key and name are kept as given and whose group type is parsed
 * once, when the group is built.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Enums;

namespace Galbemex.Wfm.LanreRix.Logic.Absence.Models
{
    public sealed class AbsenceCodeGroupModel
    {
        public AbsenceCodeGroupModel(Calendar.Parsers.IAbsenceGroupTypeParser groupTypeParser, string key, string name, string type)
        {
            Key = key;
            Name = name;
            // The injected parser receives both the raw type string and the name, so the name can
            // take part in deciding the group type; a null parser throws here.
            Type = groupTypeParser.Parse(type, name);
        }

        public string Key { get; }

        public string Name { get; }

        public AbsenceGroupType Type { get; }
    }
}
