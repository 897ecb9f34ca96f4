using System;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Enums;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Parsers
{
    /// <summary>
    /// Parses the absence group type, falling back to the group when the type is missing or unknown.
    /// </summary>
    internal sealed class AbsenceGroupTypeParser : IAbsenceGroupTypeParser
    {
        public AbsenceGroupType Parse(string groupType, string group)
        {
            if (TryParse(groupType, out var result) || TryParse(group, out result))
            {
                return result;
            }

            return AbsenceGroupType.Unspecified;
        }

        private static bool TryParse(string value, out AbsenceGroupType result)
        {
            return Enum.TryParse(value, true, out result) && Enum.IsDefined(result);
        }
    }
}
