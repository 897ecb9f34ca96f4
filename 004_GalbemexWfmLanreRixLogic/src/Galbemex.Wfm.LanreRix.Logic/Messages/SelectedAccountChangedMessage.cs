/*
 * Copies the Guid, company name and on-premise URL out of the account at construction, so later
 * edits to that account don't show here. A null account leaves all three null.
 */
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore.Entities;

namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class SelectedAccountChangedMessage
    {
        public SelectedAccountChangedMessage(AccountEntity? selectedAccount)
        {
            AccountGuid = selectedAccount?.Guid;
            CompanyName = selectedAccount?.CompanyName;
            OnPremiseUrl = selectedAccount?.OnPremiseUrl;
        }

        public string? AccountGuid { get; }

        public string? CompanyName { get; }

        public string? OnPremiseUrl { get; }
    }
}
