/*
 * Builds a name-sorted list of third-party licenses from a JSON resource, loaded once at
 * construction, and opens an entry's URL in the system browser when the command runs with that URL
 * as its parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LanreRix.Resources;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Licenses.Models;

using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;
using Galbemex.Wfm.LanreRix.Logic.Services.Logging;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Licenses.ViewModels;

public sealed class LicenseViewModel : AppPageViewModel
{
    public LicenseViewModel()
    {
        LicenceInformation = List<ILicenseModel>(nameof(LicenceInformation), GetLicenceInformation());
        OpenLicenseUrlCommand = new Command(OpenLicenseUrlCommandAction);
    }

    private List<ILicenseModel> GetLicenceInformation()
    {
        // Expects the resource to be a JSON array; the ! assumes the result is not null, and Cast
        // yields the interface type that the list property holds.
        return JsonConvert.DeserializeObject<List<LicenseModel>>(AppResources.ThirdPartyLicenses)!
                          .OrderBy(licenseModel => licenseModel.PackageName)
                          .Cast<ILicenseModel>().ToList();
    }

    public IListProperty<ILicenseModel> LicenceInformation { get; }
    public Command OpenLicenseUrlCommand    { get; }

    private async void OpenLicenseUrlCommandAction(object parameter)
    {
        var licenseUrl = parameter?.ToString() ?? string.Empty;

        // A null, empty or relative URL returns silently without opening anything.
        if (!Uri.TryCreate(licenseUrl, UriKind.Absolute, out var uriResult))
        {
            return;
        }

        try
        {
            await Browser.Default.OpenAsync(uriResult);
        }
        catch (Exception ex)
        {
            Logger.Instance.Exception(ex, "Failed to open license URL");
            // Because the method is async void, the rethrown exception goes to the synchronization
            // context, not to the command's caller.
            throw;
        }
    }
}
