using Galbemex.Wfm.LanreRix.Logic.Flexitime.Models;

namespace LanreRix.UI.Pages.Flex.ViewModels;

/// <summary>
///     A clocked period in the flex history: clocked in and out, and the flex hours it earned.
/// </summary>
public sealed class FlexPeriodViewModel
{
    public FlexPeriodViewModel(FlexPeriodModel model)
    {
        _ = model ?? throw new ArgumentNullException(nameof(model));
        ClockedIn = model.ClockedIn;
        ClockedOut = model.ClockedOut;
        EarnedHours = model.EarnedHours;
    }

    public DateTime ClockedIn { get; }

    public DateTime ClockedOut { get; }

    public double EarnedHours { get; }

    /// <summary>
    /// Only 24-hour times are shown, e.g. "08:00 - 16:30"; the day comes from the header above.
    /// </summary>
    public string PeriodText => $"{ClockedIn:HH:mm} - {ClockedOut:HH:mm}";
}
