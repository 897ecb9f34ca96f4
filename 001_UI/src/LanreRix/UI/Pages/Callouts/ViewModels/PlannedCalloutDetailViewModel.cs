/*
 * Shows a planned callout of an on-call shift, with no commands. Its start and end are split into
 * dates and times of day for display, and the location is the callout's own.
 */
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Common.Models;

namespace LanreRix.UI.Pages.Callouts.ViewModels;

/// <summary>
///     A planned callout on an on-call shift.
/// </summary>
public sealed class PlannedCalloutDetailViewModel : AppPageViewModel
{
    public PlannedCalloutDetailViewModel(PlannedCalloutEventViewModel plannedCallout, PlannedShiftEventViewModel parentEvent, IOwnerContext ownerContext)
        : base(ownerContext)
    {
        PlannedCallout = plannedCallout ?? throw new ArgumentNullException(nameof(plannedCallout));
        ParentEvent = parentEvent ?? throw new ArgumentNullException(nameof(parentEvent));
    }

    public PlannedCalloutEventViewModel PlannedCallout { get; }
    public PlannedShiftEventViewModel ParentEvent { get; }
    /// <summary>
    /// Each value is read from the callout at the time it is asked for, so it follows the callout's
    /// current state.
    /// </summary>
    public DateTime Start => PlannedCallout.Start;
    public DateTime End => PlannedCallout.End;
    public DateTime StartDate => Start.Date;
    public DateTime EndDate => End.Date;
    public TimeSpan FromTime => Start.TimeOfDay;
    public TimeSpan ToTime => End.TimeOfDay;
    public string Location => PlannedCallout.Location;
}
