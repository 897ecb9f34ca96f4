/*
 * A .NET MAUI DataTemplate whose content is declared in its paired XAML.
 */
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.Absence.Views.AbsencePropertyTemplates
{
    public partial class OptionSelectTemplate : DataTemplate
    {
        public OptionSelectTemplate()
        {
            // Loads the template body declared in the XAML markup.
            InitializeComponent();
        }
    }
}
