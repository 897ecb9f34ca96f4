/*
 * Calendar page that hands the service provider and the MyTasksCalendarViewModel type to its
 * shared calendar base.
 */
using System;
using LanreRix.Resources;
using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Pages.Calendar.ViewModels;

namespace LanreRix.UI.Pages.Calendar;

public partial class TasksCalendarPage : CommonCalendarPage
{
    public TasksCalendarPage(IServiceProvider serviceProvider) : base(serviceProvider, typeof(MyTasksCalendarViewModel))
    {
        // Builds the controls declared in this page's XAML, after the base constructor has run.
        InitializeComponent();
    }
}
