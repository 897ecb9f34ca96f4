/*
 * Carries account entities. The constructor copies the sequence with ToList, so accounts added to
 * or removed from the source later don't change this list, and a null argument throws.
 */
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore.Entities;

namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class AccountInformationChangedMessage
    {
        public AccountInformationChangedMessage(IEnumerable<AccountEntity> accountEntities)
        {
            AccountEntities = accountEntities?.ToList() ?? throw new ArgumentNullException(nameof(accountEntities));
        }

        public IEnumerable<AccountEntity> AccountEntities { get; }
    }
}
