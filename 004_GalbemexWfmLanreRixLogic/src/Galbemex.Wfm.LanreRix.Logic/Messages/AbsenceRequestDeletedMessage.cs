/*
 * Holds no fields; publishing the type itself is the whole signal.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class AbsenceRequestDeletedMessage
    {
        public AbsenceRequestDeletedMessage()
        {
        }
    }
}
