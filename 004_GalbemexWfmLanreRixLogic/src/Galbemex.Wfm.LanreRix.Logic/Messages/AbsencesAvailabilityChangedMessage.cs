/*
 * Has no members to read; receivers act on its type only.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class AbsencesAvailabilityChangedMessage
    {
        public AbsencesAvailabilityChangedMessage()
        {
        }
    }
}
