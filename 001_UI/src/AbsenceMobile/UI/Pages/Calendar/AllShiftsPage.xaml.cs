using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.Calendar.Enums;
using LanreRix.UI.Pages.Calendar.Layouts.DayDetailsPopup;
using LanreRix.UI.Pages.Calendar.Layouts.WeekEvents;
using LanreRix.UI.Pages.Calendar.ViewModels;
using LanreRix.UI.Pages.Calendar.Views;
using LanreRix.UI.Resources.Styles;
using LanreRix.UI.Views;
using IW.Maui.SegmentedControl;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Storage;
using Syncfusion.Maui.Calendar;
using Syncfusion.Maui.Core;
using Galbemex.Wfm.LanreRix.Core.Extensions;
using Galbemex.Wfm.LanreRix.ServiceLayer.Methods.ShiftCalendar.Contracts.Enums;
using Galbemex.Wfm.LanreRix.ServiceLayer.Models.ShiftCalendar;
using Galbemex.Wfm.LanreRix.ServiceLayer.Models.ShiftCalendar.Enums;
using AppLocalization = LanreRix.Resources.AppLocalization;
namespace LanreRix.UI.Pages.Calendar
{
    public partial class AllShiftsPage : CommonCalendarPage
    {
        public AllShiftsPage(IServiceProvider serviceProvider) : base(serviceProvider,
            typeof(AllShiftsCalendarViewModel))
        {
            InitializeComponent();
        }
    }
}
