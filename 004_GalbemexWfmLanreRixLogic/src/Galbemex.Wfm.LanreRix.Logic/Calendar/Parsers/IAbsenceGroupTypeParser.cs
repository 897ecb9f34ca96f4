/*
 * Contract for turning an absence group type and its group name into AbsenceGroupType.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Enums;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Parsers
{
    public interface IAbsenceGroupTypeParser
    {
        AbsenceGroupType Parse(string groupType, string group);
    }
}
