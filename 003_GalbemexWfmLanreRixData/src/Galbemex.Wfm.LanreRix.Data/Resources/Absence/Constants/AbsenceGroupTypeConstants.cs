namespace Galbemex.Wfm.LanreRix.Data.Resources.Absence.Constants
{
    /// <summary>
    /// Absence group type constants.
    /// </summary>
    public sealed class AbsenceGroupTypeConstants
    {
        /// <summary>
        /// Time off absence group type.
        /// </summary>
        public const string TimeOff = "timeOff";

        /// <summary>
        /// Vacation absence group type.
        /// </summary>
        public const string Vacation = "vacation";

        /// <summary>
        /// Sickness absence group type.
        /// </summary>
        public const string Sickness = "sickness";

        /// <summary>
        /// Leave absence group type.
        /// </summary>
        public const string Leave = "leave";

        /// <summary>
        /// Other absence group type.
        /// </summary>
        public const string Other = "other";
    }
}
