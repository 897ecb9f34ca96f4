using LanreRix.Services.Settings.Models;

namespace LanreRix.UI.Pages.UserSettings.DataTemplates;

/// <summary>
///     The row of an employer in the settings: the demo employer, the selected employer, or another employer to switch to.
/// </summary>
public sealed class EmployerDataTemplateSelector : DataTemplateSelector
{
    public DataTemplate DemoEmployerTemplate { get; set; } = new DemoEmployerDataTemplate();

    public DataTemplate SelectedEmployerTemplate { get; set; } = new SelectedEmployerDataTemplate();

    public DataTemplate UnselectedEmployerTemplate { get; set; } = new UnselectedEmployerDataTemplate();

    /// <summary>
    /// Demo is tested first, so a demo employer that is also selected still gets the demo row.
    /// Anything that is not an AccountViewModel gets the unselected row.
    /// </summary>
    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        => item is AccountViewModel { IsDemo: true } ? DemoEmployerTemplate
            : item is AccountViewModel { IsSelected: true } ? SelectedEmployerTemplate
            : UnselectedEmployerTemplate;
}
