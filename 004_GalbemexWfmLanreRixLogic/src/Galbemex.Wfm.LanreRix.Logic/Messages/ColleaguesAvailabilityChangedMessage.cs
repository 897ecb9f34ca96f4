/*
 * Data-free message; handlers key off its type alone.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class ColleaguesAvailabilityChangedMessage
    {
        public ColleaguesAvailabilityChangedMessage()
        {
        }
    }
}
