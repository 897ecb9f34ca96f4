/*
 * Code-behind whose parameterless constructor passes null to the base page and then loads the
 * XAML-generated layout.
 */
using LanreRix.Resources;
using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.Absence.ViewModels;

namespace LanreRix.UI.Pages.Absence.Views;

public partial class EditAbsenceRequestPage : AppModalContentPage
{
    public EditAbsenceRequestPage() : base(null)
    {
        InitializeComponent();
    }
}
