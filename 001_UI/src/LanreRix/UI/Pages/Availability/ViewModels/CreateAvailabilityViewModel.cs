/*
 * Lets the user pick a date, a part of the day, a status and a comment, and saves them through the
 * domain model, which holds the date itself. SaveCommand registers one availability and then goes
 * back; NavigateBackCommand only goes back.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.Availability.Enums;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.ExtensionMethods;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Availability.DomainModels;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.Availability.ViewModels;

/// <summary>
///     Registers availability (available or not, for which part of the day) on a date.
/// </summary>
public sealed class CreateAvailabilityViewModel : AppPageViewModel
{
    private readonly CreateAvailabilityDomainModel _DomainModel;
    private readonly IProperty<AvailabilityDayType> _SelectedDayType;
    private readonly IProperty<AvailabilityStatus> _SelectedStatus;
    private readonly IProperty<string?> _Comment;

    public CreateAvailabilityViewModel(CreateAvailabilityDomainModel createAvailabilityDomainModel, IOwnerContext ownerContext)
        : base(ownerContext)
    {
        _DomainModel = createAvailabilityDomainModel ?? throw new ArgumentNullException(nameof(createAvailabilityDomainModel));
        // Values shown before the user picks anything: day type Day, status Available, and no
        // comment.
        _SelectedDayType = Property("SelectedDayType", AvailabilityDayType.Day);
        _SelectedStatus = Property("SelectedStatus", AvailabilityStatus.Available);
        _Comment = Property<string?>("Comment");

        // SaveCommand can run only while the view model is not working.
        SaveCommand = Command("SaveCommand", SaveAsync, () => !IsWorking);
        NavigateBackCommand = Command("NavigateBackCommand", () => Shell.Current.GoBackAsync());
    }

    public ICommand SaveCommand { get; }
    public ICommand NavigateBackCommand { get; }

    public DateTime Date
    {
        get => _DomainModel.Date;
        // Only the day part is stored, e.g. a value with the time 14:30 becomes midnight of that
        // same day.
        set => _DomainModel.Date = value.Date;
    }

    /// <summary>
    /// NotInUse is left out of the day types offered; every status is offered.
    /// </summary>
    public IList<AvailabilityDayType> DayTypes { get; } = Enum.GetValues<AvailabilityDayType>().Where(p => p != AvailabilityDayType.NotInUse).ToList();
    public IList<AvailabilityStatus> Statuses { get; } = Enum.GetValues<AvailabilityStatus>();

    public AvailabilityDayType SelectedDayType { get => _SelectedDayType.Value; set => _SelectedDayType.Value = value; }
    public AvailabilityStatus SelectedStatus { get => _SelectedStatus.Value; set => _SelectedStatus.Value = value; }
    public string? Comment { get => _Comment.Value; set => _Comment.Value = value; }

    private async void SaveAsync()
    {
        await ProgressScopeAsync(async () =>
        {
            // A null comment is sent as an empty string, and the page goes back only after the
            // registration task completes without throwing.
            await _DomainModel.RegisterAvailabilityAsync(SelectedDayType, SelectedStatus, Comment ?? string.Empty);
            await Shell.Current.GoBackAsync();
        });
    }
}
