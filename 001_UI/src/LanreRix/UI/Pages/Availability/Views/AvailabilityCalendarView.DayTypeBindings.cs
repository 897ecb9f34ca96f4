/*
 * Builds MAUI bindings for the calendar's day-type items; each call returns a new Binding, either
 * to the whole item or to one AvailabilityDayTypeViewModel property.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using LanreRix.UI.Pages.Availability.ViewModels;
using CommunityToolkit.Maui.Views;
using Galbemex.Wfm.LanreRix.Logic.Availability.Enums;

namespace LanreRix.UI.Pages.Availability.Views;

public sealed partial class AvailabilityCalendarView
{
    /// <summary>
    /// Path "." binds to the item itself, not one of its properties.
    /// </summary>
    private static BindingBase CreateDayTypeItemBinding()
    {
        return new Binding(".");
    }

    private static BindingBase CreateDayTypeLongNameBinding()
    {
        return new Binding(nameof(AvailabilityDayTypeViewModel.LongName));
    }

    private static BindingBase CreateDayTypeCommentBinding()
    {
        return new Binding(nameof(AvailabilityDayTypeViewModel.CommentDisplayText));
    }

    private static BindingBase CreateDayTypeSelectionBinding()
    {
        return new Binding(".");
    }

    private static BindingBase CreateDayTypeAvailabilityBinding()
    {
        // TwoWay lets a control write changes back to Availability.
        return new Binding(nameof(AvailabilityDayTypeViewModel.Availability), BindingMode.TwoWay);
    }
}
