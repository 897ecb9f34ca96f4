/*
 * Checks whether this app version may use a given server's API and shows the dialogs used when it
 * may not. CheckClientAccessAsync sends the product code and app version to the server at the
 * given base URL and turns the response into a bool through the base class's HandleResult. When
 * offline, it skips the request and reports access. GetFirstAccountWithAccess repeats that check
 * across the other stored accounts to find one whose server accepts this version. The Display
 * methods show the outdated-version dialogs around that search.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanreRix.Resources;
using LanreRix.UI.Windows;
using Galbemex.Wfm.LanreRix.Data.Resources.ClientAccess.DataServices.V1;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.Logic.Constants;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore.Entities;
using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Connection;

namespace LanreRix.Services.ClientAccess
{
    internal sealed class ClientAccessService : RestServiceBase, IClientAccessService
    {
        private readonly IClientAccessDataService _ClientAccessDataService;
        private readonly IAppVersionProvider _AppVersionProvider;
        private readonly IConnectionService _ConnectionService;

        public ClientAccessService(
            IClientAccessDataService clientAccessDataService,
            IAppVersionProvider appVersionProvider,
            IConnectionService connectionService)
            : base()
        {
            _ClientAccessDataService = clientAccessDataService ?? throw new ArgumentNullException(nameof(clientAccessDataService));
            _AppVersionProvider = appVersionProvider ?? throw new ArgumentNullException(nameof(appVersionProvider));
            _ConnectionService = connectionService ?? throw new ArgumentNullException(nameof(connectionService));
        }

        public async Task<bool> CheckClientAccessAsync(string baseUrl)
        {
            // Offline means access is assumed rather than denied. ConnectionService also reports a
            // connection in on-premise state, so on-premise accounts are always checked.
            if (!_ConnectionService.HasInternetConnection)
            {
                return true;
            }

            var productCode = AppConstants.ClientId;
            var clientVersion = _AppVersionProvider.AppVersion;
            var result = await _ClientAccessDataService.ClientVersionHasAccessToApi(baseUrl, productCode, clientVersion);
            return HandleResult(result, true);
        }

        public Task DisplayNoAccessAlert(string? companyName)
        {
            // A null companyName is formatted by string.Format as empty text.
            return AppDialogs.DisplayAlert(
                AppLocalization.Alert_OutdatedVersion ?? string.Empty,
                string.Format(AppLocalization.Alert_OutdatedVersionEmployerMessage, companyName),
                AppLocalization.Command_Confirm ?? string.Empty
            );
        }

        public Task<bool> DisplayTrySecondaryAccessAlert()
        {
            // Returns the two-button dialog's answer as a bool.
            return AppDialogs.DisplayAlert(
                AppLocalization.Term_Log_In ?? string.Empty,
                AppLocalization.Alert_OutdatedVersionMultipleMessage ?? string.Empty,
                AppLocalization.Term_No ?? string.Empty,
                AppLocalization.Term_Yes ?? string.Empty
            );
        }

        public Task DisplayNoAvailableAccountsAlert()
        {
            return AppDialogs.DisplayAlert(
                AppLocalization.Alert_OutdatedVersion,
                AppLocalization.Alert_OutdatedVersionNoEmployersMessage,
                AppLocalization.Command_Confirm
            );
        }

        /// <summary>
        /// Walks the accounts in list order and returns the first one whose Guid differs from the
        /// selected account and whose server grants access. It returns null when none does,
        /// including for an empty list. The checks run one after another, so each request is made
        /// only after all earlier ones failed. Offline, the first non-selected account is returned,
        /// because the check reports true without a request.
        /// </summary>
        public async Task<IAppAccount?> GetFirstAccountWithAccess(IList<IAppAccount> availableAccounts, IAppAccount selectedAccount)
        {
            foreach (var account in availableAccounts)
            {
                if (account.Guid != selectedAccount.Guid && await CheckClientAccessAsync(account.OnPremiseUrl))
                {
                    return account;
                }
            }

            return null;
        }
    }
}
