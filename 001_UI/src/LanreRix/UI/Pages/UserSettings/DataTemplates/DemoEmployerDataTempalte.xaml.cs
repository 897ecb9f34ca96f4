/*
 * Defines a MAUI data template whose content is declared in its paired XAML markup.
 */
using global::Microsoft.Maui.Controls;

#nullable disable
namespace LanreRix.UI.Pages.UserSettings.DataTemplates {
    
    
    public partial class DemoEmployerDataTemplate : global::Microsoft.Maui.Controls.DataTemplate {
        
        public DemoEmployerDataTemplate() {
            // Loads the XAML-declared template content; it must run during construction.
            this.InitializeComponent();
        }
    }
}
