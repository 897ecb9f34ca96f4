/*
 * Empty message class; meaning comes solely from its type.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class ExtraAvailabilityChangedMessage
    {
        public ExtraAvailabilityChangedMessage()
        {
        }
    }
}
