namespace LanreRix.UI.Pages.Calendar.Models;

/// <summary>
///     What a new extra request starts with: the user's department and, from the day view, the selected date.
/// </summary>
public sealed class ExtraRequestDefaultValues
{
    public string? DepartmentCode { get; init; }

    public DateTime? Date { get; init; }
}
