/*
 * Code-behind that gives a MAUI DataTemplate its XAML-defined layout when constructed.
 */
namespace LanreRix.UI.Views.DataTemplates
{
    public partial class EventHeaderDataTemplate : global::Microsoft.Maui.Controls.DataTemplate
    {
        public EventHeaderDataTemplate()
        {
            InitializeComponent();
        }
    }
}
