/*
 * A .NET MAUI data template whose content is declared in its paired XAML markup.
 */
namespace LanreRix.UI.Views.DataTemplates
{
    public partial class DefaultEventDataTemplate : global::Microsoft.Maui.Controls.DataTemplate
    {
        public DefaultEventDataTemplate()
        {
            // Builds the template from the XAML; skipping it leaves the template empty.
            InitializeComponent();
        }
    }
}
