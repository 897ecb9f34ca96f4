/*
 * Code-behind for the time property template, loading its XAML markup.
 */
namespace LanreRix.UI.Pages.Absence.Views.AbsencePropertyTemplates
{
    public partial class TimeTemplate : global::Microsoft.Maui.Controls.DataTemplate
    {
        public TimeTemplate()
        {
            InitializeComponent();
        }
    }
}
