/*
 * Code-behind for a compiled XAML view whose constructor only loads its markup.
 */
using Microsoft.Maui.Controls.Xaml;

namespace LanreRix.UI.Pages.Absence.Views.AbsencePropertyTemplates;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class IntegerTemplate
{
    public IntegerTemplate()
    {
        // Builds the controls declared in the XAML; without it the view stays empty.
        InitializeComponent();
    }
}
