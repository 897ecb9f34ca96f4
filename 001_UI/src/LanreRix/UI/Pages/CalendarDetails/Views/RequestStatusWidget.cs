/*
 * Shows a request's status as the enum value's name in a label, rewritten each time the bindable
 * Status property changes.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.CalendarDetails.Views;

/// <summary>
///     Shows the processing status of a request.
/// </summary>
public class RequestStatusWidget : ContentView
{
    public static readonly BindableProperty StatusProperty = BindableProperty.Create(
        nameof(Status),
        typeof(RequestStatus),
        typeof(RequestStatusWidget),
        RequestStatus.Unprocessed,
        propertyChanged: (bindable, _, newValue) => ((RequestStatusWidget)bindable)._StatusLabel.Text = newValue.ToString());

    /// <summary>
    /// Starts with the default status's text, because the change callback does not run while the
    /// property still holds its default value.
    /// </summary>
    private readonly Label _StatusLabel = new() { Text = RequestStatus.Unprocessed.ToString() };

    public RequestStatusWidget()
    {
        Content = _StatusLabel;
    }

    public RequestStatus Status
    {
        get => (RequestStatus)GetValue(StatusProperty);
        set => SetValue(StatusProperty, value);
    }
}
