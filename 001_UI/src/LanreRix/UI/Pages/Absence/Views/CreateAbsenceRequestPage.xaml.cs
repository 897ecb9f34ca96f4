/*
 * Modal page that passes null to its base constructor, then loads its XAML layout.
 */
using LanreRix.UI.BaseClasses.Pages;

namespace LanreRix.UI.Pages.Absence.Views;

public partial class CreateAbsenceRequestPage : AppModalContentPage
{
    public CreateAbsenceRequestPage() : base(null)
    {
        InitializeComponent();
    }
}
