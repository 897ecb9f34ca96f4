/*
 * Code-behind for the single-line string property template, which only loads its XAML.
 */
namespace LanreRix.UI.Pages.Absence.Views.AbsencePropertyTemplates
{
    public partial class SingleLineStringTemplate : global::Microsoft.Maui.Controls.DataTemplate
    {
        public SingleLineStringTemplate()
        {
            InitializeComponent();
        }
    }
}
