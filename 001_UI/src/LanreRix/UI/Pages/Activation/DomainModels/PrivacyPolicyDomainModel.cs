/*
 * Stores whether the user accepted the privacy policy, leaves the page, then completes
 * CompletedTask. Accept and reject differ only in the stored flag and the result value.
 */
using System;
using System.Threading.Tasks;
using LanreRix.ExtensionMethods;
using LanreRix.Services.Settings;

namespace LanreRix.UI.Pages.Activation.DomainModels;

public sealed class PrivacyPolicyDomainModel
{
       
        private readonly IAppSettingsService _SettingsService;
        private readonly TaskCompletionSource<bool> _Tcs = new();
        
        public PrivacyPolicyDomainModel
                (
                        IAppSettingsService settingsService
                        )
        {
                _SettingsService = settingsService ?? throw new ArgumentNullException(nameof(settingsService));
        }


        public async Task RejectPrivacyPolicyAction()
        {
                _SettingsService.AcceptedUserPolicyAgreement = false;
                // The setting is written before navigating back, so code resuming on CompletedTask
                // reads the new value.
                await Shell.Current.GoBackAsync();
                // TrySetResult ignores later calls, so the first accept or reject decides the
                // result.
                _Tcs.TrySetResult(false);
        }
        public async Task AcceptPrivacyPolicyAction()
        {
                _SettingsService.AcceptedUserPolicyAgreement = true;
                await Shell.Current.GoBackAsync();
                _Tcs.TrySetResult(true);
        }

        public Task CompletedTask => _Tcs.Task;
    }
