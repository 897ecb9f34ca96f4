/*
 * Wraps one request model for the request list and the detail page, and derives the display text
 * from it. When the view model is assigned, it loads the request's message log inside a progress
 * scope, unless the view model already reports that it is working. The load replaces the message
 * list with one MessageViewModel per log entry. If the request was unread, the load then asks the
 * requests service to mark it read and clears the local flag, so later loads skip that call.
 */
using Galbemex.Wfm.LanreRix.Core.Intervals;
using Galbemex.Wfm.LanreRix.Logic.Requests;
using Galbemex.Wfm.LanreRix.Logic.Requests.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.BaseClasses.ComponentModel;

namespace LanreRix.UI.Pages.Requests.ViewModels;

/// <summary>
///     A request of the user: a row of the request list, and the detail page with the request's messages. Opening the
///     detail marks an unread request as read.
/// </summary>
public sealed class RequestDetailViewModel : AppPageViewModel
{
    private readonly IRequestsService _RequestsService;
    private readonly RequestModel _Request;
    private readonly IProperty<bool> _IsUnread;
    private readonly IListProperty<MessageViewModel> _Messages;

    public RequestDetailViewModel(IOwnerContext ownerContext, IRequestsService requestsService, RequestModel request) : base(ownerContext)
    {
        _RequestsService = requestsService ?? throw new ArgumentNullException(nameof(requestsService));
        _Request = request ?? throw new ArgumentNullException(nameof(request));

        _IsUnread = Property(nameof(IsUnread), request.IsUnread);
        _Messages = List<MessageViewModel>(nameof(Messages));
    }

    public string Title => _Request.Title;

    public bool HasTitle => !string.IsNullOrEmpty(Title);

    public string Description => _Request.Description;

    public bool HasDescription => !string.IsNullOrEmpty(Description);

    public string TypeName => _Request.TypeName;

    public string StatusText => _Request.Status.ToString();

    /// <summary>
    /// The icon file name is built from the request type's text, e.g. a type that renders as
    /// "Absence" gives "Absence_24px.png".
    /// </summary>
    public string RequestIcon => $"{_Request.Type}_24px.png";

    public Interval<DateTime> RequestInterval => new(_Request.FromDate, _Request.ToDate);

    /// <summary>
    /// Shows only the code when no name is known; otherwise it shows "code - name".
    /// </summary>
    public string Department => string.IsNullOrEmpty(_Request.DepartmentName)
        ? _Request.DepartmentCode
        : $"{_Request.DepartmentCode} - {_Request.DepartmentName}";

    public bool IsUnread => _IsUnread.Value;

    public IList<MessageViewModel> Messages => _Messages;

    public override Task OnViewModelAssigned() => RefreshMessagesAsync();

    private async Task RefreshMessagesAsync()
    {
        if (IsWorking) return;

        await ProgressScopeAsync(async () =>
        {
            var messageLog = await _RequestsService.GetRequestMessageLogAsync(_Request.Key, CancellationToken.None);

            _Messages.Clear();
            // A null log or a null message list gives an empty list instead of failing.
            _Messages.AddRange((messageLog?.Messages ?? []).Select(message => new MessageViewModel(OwnerContext, message)).ToList());

            if (IsUnread)
            {
                // This runs only after the messages have loaded; if the call throws, the flag
                // below is not cleared, so the next load tries again.
                await _RequestsService.MarkRequestsAsReadAsync([_Request.Key], CancellationToken.None);
                _IsUnread.Value = false;
            }
        });
    }
}
