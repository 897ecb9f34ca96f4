using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.UserSettings.ViewModels;

namespace LanreRix.UI.Pages.UserSettings;

/// <summary>
/// The UserSettingsPage class.
/// </summary>
public partial class UserSettingsPage : AppContentPage
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UserSettingsPage" /> class.
    /// </summary>
    public UserSettingsPage(UserSettingsViewModel viewModel) : base(viewModel)
    {
        // Loads the controls declared in this page's XAML; the base constructor has already
        // received the view model.
        InitializeComponent();
    }
}
