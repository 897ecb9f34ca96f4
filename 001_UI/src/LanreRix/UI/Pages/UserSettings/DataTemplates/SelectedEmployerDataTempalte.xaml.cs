using LanreRix.Services.Settings.Models;

namespace LanreRix.UI.Pages.UserSettings.DataTemplates;

public partial class SelectedEmployerDataTemplate : DataTemplate
{
    public SelectedEmployerDataTemplate()
    {
        // Loads the paired XAML markup; without this call the template stays empty.
        InitializeComponent();
    }
}
