/*
 * Data template for task events, its content built from XAML markup.
 */
namespace LanreRix.UI.Views.DataTemplates
{
    public partial class TaskEventDataTemplate : global::Microsoft.Maui.Controls.DataTemplate
    {
        public TaskEventDataTemplate()
        {
            InitializeComponent();
        }
    }
}
