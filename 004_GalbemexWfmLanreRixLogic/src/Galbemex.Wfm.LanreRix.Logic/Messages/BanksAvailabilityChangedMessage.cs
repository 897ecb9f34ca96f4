/*
 * No payload at all; subscribers respond to its type only.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class BanksAvailabilityChangedMessage
    {
        public BanksAvailabilityChangedMessage()
        {
        }
    }
}
