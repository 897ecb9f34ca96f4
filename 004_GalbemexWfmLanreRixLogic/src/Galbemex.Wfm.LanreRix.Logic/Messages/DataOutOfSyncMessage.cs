/*
 * Contains no fields; only its type reaches subscribers as information.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class DataOutOfSyncMessage
    {
        public DataOutOfSyncMessage()
        {
        }
    }
}
