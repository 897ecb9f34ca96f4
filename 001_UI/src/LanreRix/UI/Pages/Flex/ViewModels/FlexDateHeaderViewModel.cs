using System.Globalization;

namespace LanreRix.UI.Pages.Flex.ViewModels;

/// <summary>
///     The date heading the clocked periods of a day in the flex history.
/// </summary>
public sealed class FlexDateHeaderViewModel
{
    /// <summary>
    /// The time of day is dropped, so the header matches the day key the history is grouped by.
    /// </summary>
    public FlexDateHeaderViewModel(DateTime date)
    {
        Date = date.Date;
    }

    public DateTime Date { get; }

    /// <summary>
    /// "D" is the long date pattern of the current culture.
    /// </summary>
    public string DateText => Date.ToString("D", CultureInfo.CurrentCulture);
}
