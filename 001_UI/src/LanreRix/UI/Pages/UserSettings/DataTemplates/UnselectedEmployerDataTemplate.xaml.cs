/*
 * Defines a MAUI data template whose content InitializeComponent sets up during construction.
 */
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.UserSettings.DataTemplates
{
    public partial class UnselectedEmployerDataTemplate : DataTemplate
    {
        public UnselectedEmployerDataTemplate()
        {
            // Skipping this call leaves the template without its XAML-declared content.
            InitializeComponent();
        }
    }
}
