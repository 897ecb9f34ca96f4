/*
 * Sets up a calendar page that passes its service provider and the AllShiftsCalendarViewModel type
 * to the CommonCalendarPage base, then builds its XAML layout.
 */
using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.Calendar.Enums;
using LanreRix.UI.Pages.Calendar.ViewModels;
using LanreRix.UI.Pages.Calendar.Views;
using LanreRix.UI.Views;
using IW.Maui.SegmentedControl;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Storage;
using Syncfusion.Maui.Calendar;
using Syncfusion.Maui.Core;
using AppLocalization = LanreRix.Resources.AppLocalization;
namespace LanreRix.UI.Pages.Calendar
{
    public partial class AllShiftsPage : CommonCalendarPage
    {
        /// <summary>
        /// The base receives the view-model as a type, not an instance.
        /// </summary>
        public AllShiftsPage(IServiceProvider serviceProvider) : base(serviceProvider,
            typeof(AllShiftsCalendarViewModel))
        {
            // Builds the controls declared in this page's XAML, after the base constructor has
            // run.
            InitializeComponent();
        }
    }
}
